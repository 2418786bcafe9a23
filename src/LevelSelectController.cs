/*
 * Sets up the level-select screen from AppManager progress by showing each level as completed
 * (highscore and rank), as the single next playable level, or as locked with its button disabled.
 * The UI arrays are indexed in parallel with levelComplete, so each needs at least as many
 * entries. Each level button stores its index in AppManager before loading the shared game scene.
 */
using UnityEngine;

public class LevelSelectController : MonoBehaviour {

    public UIImageButton[] buttons;
    public UILabel[] startLabels;
    public UILabel[] highscoreLabels;
    public UILabel[] rankLabels;
    public UISprite[] rankSprites;
    public UILabel introLabel;
    public UITweener introAnimation;

    private readonly string _highscoreStringFormat = "HIGHSCORE: {0:0000}";

    void Awake()
    {

        // Index of the first incomplete level, or -1 until one is found. Only that level is
        // unlocked, so with [true, false, false] level 0 shows as complete, level 1 as unlocked
        // and level 2 as locked.
        int nIndex = -1;
        for (int i = 0; i < AppManager.Instance.levelComplete.Count; i++)
        {
            if (AppManager.Instance.levelComplete[i])
            {
                ShowCompleteLevel(i);
            }
            else if (!AppManager.Instance.levelComplete[i] && nIndex < 0)
            {
                nIndex = i;
                ShowUnlockedLevel(i);
            }
            else
            {
                ShowLockedLevel(i);
            }
        }

        // The intro is shown only while the first level is unfinished; reading element 0 directly
        // assumes levelComplete has at least one entry.
        if (!AppManager.Instance.levelComplete[0])
        {
            NGUITools.SetActive(introLabel.gameObject, true);
            introAnimation.Reset();
            introAnimation.Play();
        }
        else
        {
            NGUITools.SetActive(introLabel.gameObject, false);
        }
    }

    private void ShowCompleteLevel(int i)
    {
        NGUITools.SetActive(startLabels[i].gameObject, false);
        // Zero-pads the score to four digits, e.g. 42 becomes "HIGHSCORE: 0042".
        highscoreLabels[i].text = string.Format(_highscoreStringFormat, AppManager.Instance.highscores[i]);
        rankLabels[i].text = AppManager.Instance.ranks[i].toDescription();
        rankSprites[i].spriteName = AppManager.Instance.ranks[i].toSpriteString();
    }

    private void ShowUnlockedLevel(int i)
    {
        NGUITools.SetActive(highscoreLabels[i].gameObject, false);
        NGUITools.SetActive(rankLabels[i].gameObject, false);
        NGUITools.SetActive(rankSprites[i].gameObject, false);
    }

    private void ShowLockedLevel(int i)
    {
        buttons[i].isEnabled = false;
        NGUITools.SetActive(startLabels[i].gameObject, false);
        NGUITools.SetActive(highscoreLabels[i].gameObject, false);
        NGUITools.SetActive(rankLabels[i].gameObject, false);
        NGUITools.SetActive(rankSprites[i].gameObject, false);
    }

    public void LevelOneButton_OnClick()
    {
        AppManager.Instance.LevelNumber = 0;
        Application.LoadLevel("DogFightingDemo");
    }

    public void LevelTwoButton_OnClick()
    {
        AppManager.Instance.LevelNumber = 1;
        Application.LoadLevel("DogFightingDemo");
    }

    public void LevelThreeButton_OnClick()
    {
        AppManager.Instance.LevelNumber = 2;
        Application.LoadLevel("DogFightingDemo");
    }
}
