/*
 * Tappable picture in the game. When GameLogic allows shooting, a tap checks the sprite name
 * against the expected answer. A right answer stops shooting, updates the score and streak, and
 * runs the GoodShoot animation chain. A wrong one plays a sound, resets the streak, and every
 * second miss points a finger at this object. Instance holds the item that woke most recently.
 */
using UnityEngine;
using DG.Tweening;

public class ItemRef : InputBase
{
    public static ItemRef Instance;

    public SpriteRenderer ItemS;

    public string CurrentName;

    bool Checking;

    void Awake()
    {
        Instance = this;
        ItemS = GetComponent<SpriteRenderer>();
    }




    public override bool OnTouchDown(Vector2 point)
    {
        print("bool OnTouchDown======================!");
        if (GameLogic.Instance.ShootingEnable) // If shooting enable
        {

            Checking = GameLogic.Instance.CheckOnSame(ItemS.sprite.name, gameObject); // Then check on difference between this image and NameShowing


            if (Checking)
            {
                print("Checking == true");

                GameLogic.Instance.ShootingEnable = false; // then disable shooting 
                GameLogic.Instance.RightObject = gameObject;

                    // Levels 4 and 5 stop the voice prompt on a right answer.
                    if (GameLogic.Instance.LevelGame == 4 || GameLogic.Instance.LevelGame == 5)
                    {
                        GameLevels.Instance.VoicePlay = false;
                        GameLevels.Instance.VoiceSource.clip = null;
                    }
                
                    GoodShoot(); // Play Good Cort animation

                GameLogic.Instance.HideHint();
                GameLogic.Instance.PauseMode = true;

                // The score shows ten points per hit, so a third hit displays 30.
                GameLogic.Instance.PopavRaz++;
                GameLogic.Instance.ScoreText.text = (GameLogic.Instance.PopavRaz * 10).ToString();
                GameLogic.Instance.ScoreAnim.SetTrigger("Activ");
                GameLogic.Instance.Stars.Play();

                GameLogic.Instance.right++;

            }

            else if (!Checking)
            {
                print("Checking == false");
                // Then wrong

                AudioController.PlaySound(GameLogic.Instance.WrongSound, Vector3.zero);

                GameLogic.Instance.wrong++;
                GameLogic.Instance.right = 0;

                // Right answers do not reset the miss count, so the finger hint appears on every
                // second miss since the last hint.
                if (GameLogic.Instance.wrong >= 2)
                {
                   
                        GameLogic.Instance.FingerShow(gameObject);
                        GameLogic.Instance.wrong = 0;
                    
                }
            }
        }

        // Returns true whether or not shooting is enabled.
        return true;
    }

    public void GoodShoot()
    {
        // Captured before any tween so the last step restores the original scale.
        var NormalScale = gameObject.transform.localScale;

        var RightPictureSR = gameObject.GetComponent<SpriteRenderer>();

        
        // The chain rises 1.5 units in 0.2 s, then pauses the game and draws above its neighbours,
        // then grows to 1.3 in 0.4 s. With a streak of two or more it plays the praise word. It
        // then hands the object to the archer, spins 360 degrees in 0.7 s, grows to 1.7 in 0.5 s
        // and shrinks back in 0.5 s.
        gameObject.transform.DOLocalMoveY((gameObject.transform.localPosition.y + 1.5f), 0.2f, false).SetEase(Ease.OutBack).OnComplete(delegate
        {

            GameLogic.Instance.PauseAll(true);

            RightPictureSR.sortingOrder += 1;

             GameLogic.Instance.PlayRightname();
             GameLogic.Instance.timer = 0;

             Archer.Instance.StrunaNat();

            gameObject.transform.DOScale(new Vector3(1.3F, 1.3F, 1f), 0.4f).OnComplete(delegate
                {
                   
                        if (GameLogic.Instance.right >= 2) GameLogic.Instance.PlayGoodWord();

                       Archer.Instance.SetupShoot(gameObject);

                        gameObject.transform.DOLocalRotate(new Vector3(0f, 0f, 360.0f), 0.7f, RotateMode.FastBeyond360).SetEase(Ease.OutQuad).OnComplete(delegate
                        {
                                gameObject.transform.DOScale(new Vector3(1.7F, 1.7F, 1f), 0.5f).SetEase(Ease.InQuad).OnComplete(delegate
                                {
                                gameObject.transform.DOScale(NormalScale, 0.5f).OnComplete(delegate
                                        {

                                        });

                                });
                        });
                        
                    
                });
        });
        

    }

     
     

    
    public void SetSprite(Sprite Item)
    {
        ItemS.sprite = Item;
    }
}
