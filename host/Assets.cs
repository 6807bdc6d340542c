// The game's art and sounds: blank sprites named after its pictures and placeholder clips under its resource paths.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Host
{
	#region Pictures and sounds
	/// <summary>
	/// The order matters: the first five names fill LangPics and the other five fill LangPics1.
	/// Each name is also the top folder of its language's voice clips.
	/// </summary>
	static readonly string[] Langs = { "English", "Russian", "German", "French", "Spanish", "Italian", "Polish", "Turkish", "Chinese", "Japanese" };
	/// <summary>
	/// Holds "TaskLevel1" through "TaskLevel9", which is nine names, the same as the nine level
	/// dots built in Scene.
	/// </summary>
	static readonly string[] Tasks = Enumerable.Range(1, 9).Select(i => "TaskLevel" + i).ToArray();
	static readonly string[] Phrases = { "Wonderfull", "GreatJob", "Awesome", "YoureVerySmart", "IncorectTryAgain" };
	/// <summary>
	/// Row i is cast to GameLogic.ItemType in Sounds and in Art, so the row order must follow that
	/// enum. Multi[i] holds the same row's flag.
	/// </summary>
	static readonly string[][] Groups =
	{
		new[] { "Hat", "Shirt", "Dress", "Boots", "Scarf" },
		new[] { "Carrot", "Tomato", "Potato", "Cabbage", "Cucumber" },
		new[] { "Drum", "Guitar", "Piano", "Violin", "Trumpet" },
		new[] { "Banana", "Pear", "Orange", "Grapes", "Cherry" },
		new[] { "Car", "Bus", "Plane", "Ship", "Bicycle" },
		new[] { "Cat", "Elephant", "Penguin", "Parrot", "Turtle" }
	};
	/// <summary>
	/// True registers the group's clips once per language, under a language prefix. False registers
	/// them once, with no prefix.
	/// </summary>
	static readonly bool[] Multi = { true, true, false, true, false, true };
	/// <summary>
	/// Each row fills a pair of GameLevels lists in Art. Rows 2 and 3 also become the farm and
	/// woods voice clips.
	/// </summary>
	static readonly string[][] Levels =
	{
		new[] { "Dog", "Bird", "Bee", "Squirrel", "Spider" },
		new[] { "Lemon", "Watermelon", "Kiwi", "Peach", "Plum" },
		new[] { "Cow", "Pig", "Sheep", "Horse", "Goat" },
		new[] { "Wolf", "Bear", "Fox", "Owl", "Deer" },
		new[] { "Hare", "Elk", "Lynx", "Boar", "Badger" },
		new[] { "Hen", "Frog", "Butterfly", "Swan", "Kangaroo" },
		new[] { "Lion", "Tiger", "Giraffe", "Zebra", "Camel" },
		new[] { "Monkey", "Panda", "Mouse", "Koala", "Hedgehog" }
	};

	static Sprite S(string name, float w = 1.2f, float h = 1.2f)
	{
		return new Sprite(name, w, h);
	}

	/// <summary>
	/// Builds new sprites on every call, so the two lists of a pair hold separate Sprite objects
	/// with the same names.
	/// </summary>
	static List<Sprite> L(int level)
	{
		return Levels[level].Select(n => S(n)).ToList();
	}

	static AudioClip Clip(string name, float length = 1f)
	{
		return new AudioClip(name, length);
	}

	static void Sounds()
	{
		foreach (string lang in Langs)
		{
			// Builds paths such as "English/Tascks/TaskLevel1", each 2 seconds long.
			Register(Tasks.Select(n => lang + "/Tascks/" + n), 2f);
			Register(Phrases.Select(n => lang + "/FRAZES/" + n), 1.2f);
			// Flattens all eight rows, which gives 40 clips per language, for example
			// "German/NewSounds/Cow".
			Register(Levels.SelectMany(l => l).Select(n => lang + "/NewSounds/" + n), 1f);
		}
		for (int i = 0; i < Groups.Length; i++)
		{
			string folder = (GameLogic.ItemType)i + "/";
			// With Multi true the path is language, enum name and item, such as
			// "English/<type>/Hat". With false it is only "<type>/Drum".
			Register(Multi[i] ? Langs.SelectMany(lang => Groups[i].Select(n => lang + "/" + folder + n)) : Groups[i].Select(n => folder + n), 1f);
		}
	}

	/// <summary>
	/// Each path serves both as the resource key and as the clip's name.
	/// </summary>
	static void Register(IEnumerable<string> paths, float length)
	{
		foreach (string path in paths)
		{
			Resources.Register(path, Clip(path, length));
		}
	}

	static void Art(GameLogic gl, GameLevels lv, Train tr, MenuController mc, LangManager lm)
	{
		Sounds();
		gl.Phrases = Phrases;
		gl.Tascks = Tasks;
		// Builds one GameLogic.Sprites per group, taking the type and the multilanguage flag from
		// the group's index.
		gl.sprites = Groups.Select((g, i) => new GameLogic.Sprites { type = (GameLogic.ItemType)i, multilanguage = Multi[i], sprites = g.Select(n => S(n)).ToArray() }).ToArray();
		gl.Popav = Clip("Popav");
		gl.WinSound = Clip("WinSound", 2);
		gl.WrongSound = Clip("WrongSound", 0.5f);
		gl.Menusound = Clip("Menusound", 6);
		gl.TrainSound = Clip("TrainSound", 3);
		gl.MainTheme = Clip("MainTheme", 6);
		gl.PlayersSong = Clip("PlayersSong", 4);
		gl.Wave = S("Wave", 13.7f, 1.5f);
		gl.howMuchToSpawn = new[] { 4 };
		lv.Animals_4_Homes = L(0);
		lv.AnimalsHomes = L(0);
		lv.FruitUncutted = L(1);
		lv.FruitParts = L(1);
		lv.AnimalsFarmVoices = L(2);
		// These clips are named by the bare animal name, such as "Cow", and last 1.5 s. They are
		// separate from the "<lang>/NewSounds/Cow" resources.
		lv.FarmVoices = Levels[2].Select(n => Clip(n, 1.5f)).ToList();
		lv.AnimalsWoodsVoices = L(3);
		lv.WoodsVoices = Levels[3].Select(n => Clip(n, 1.5f)).ToList();
		lv.Animal_4_Tracks = L(4);
		lv.AnimalTracks = L(4);
		lv.AnimalsGrownUps = L(5);
		lv.AnimalsGrown = L(5);
		lv.AnimalsParentBabe = L(6);
		lv.AnimalsBabe = L(6);
		lv.Animals_4_Food = L(7);
		lv.AnimalsFood = L(7);
		lv.Farm = S("Farm", 1.5f, 1.5f);
		lv.Woods = S("Woods", 1.5f, 1.5f);
		tr.Cabbin = S("Cabbin", 4, 1.6f);
		tr.trainhedder = S("Locomotive", 4.5f, 2);
		tr.Cabbins = new[] { "CabbinRed", "CabbinBlue", "CabbinGreen" }.Select(n => S(n, 4, 1.6f)).ToList();
		tr.Richag = Clip("Richag");
		tr.Laght = Clip("Laght");
		tr.Tutu = Clip("Tutu", 1.5f);
		mc.Click1 = Clip("Click1", 0.3f);
		mc.Click2 = Clip("Click2", 0.3f);
		// Take(5) gives English through Italian, and Skip(5) gives Polish through Japanese, each
		// sized 1.5 by 1.5.
		lm.LangPics = Langs.Take(5).Select(n => S(n, 1.5f, 1.5f)).ToList();
		lm.LangPics1 = Langs.Skip(5).Select(n => S(n, 1.5f, 1.5f)).ToList();
	}
	#endregion
}
