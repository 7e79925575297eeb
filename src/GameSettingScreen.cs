/*
 * Builds the three button rows of the game settings screen from Match.mmd.gameMode and
 * LoadGameMenu, then clicks each row's default entry. Each row gets a callback that receives the
 * chosen button index and writes it into LoadGameMenu, so that index must be valid for the arrays
 * the row was built from.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameSettingScreen : MonoBehaviour
{
    public HorizontalButtonsLayout overLayout;
    public HorizontalButtonsLayout difficultyLayout;
    public HorizontalButtonsLayout gameModeLayout;

    public static GameSettingScreen instance;

    void Awake()
    {
        instance = this;
    }

    public void generateView()
    {
        // initializing no of over

        overLayout.setLayout(Match.mmd.gameMode.allowedOvers.Length, selectOversFunction);

        // Labels come from allowedOvers in order, so button i stands for allowedOvers[i].
        for (int i = 0; i < overLayout.childCount; i++)
        {
            overLayout.setText(i, Match.mmd.gameMode.allowedOvers[i] + "");

        }
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            overLayout.ButtonClick(Match.mmd.gameMode.defaultOverIndex);

        }
        else
        {
            overLayout.ButtonClick(Match.mmd.gameMode.defaultOverIndex);

        }


        // initializing difficulity

        difficultyLayout.setLayout(LoadGameMenu.instance.diffModes.Length, selectDifficultyFunction);

        for (int i = 0; i < difficultyLayout.childCount; i++)
        {
            difficultyLayout.setText(i, LoadGameMenu.instance.diffModes[i] + "");
        }

        // default selection

        difficultyLayout.ButtonClick(Match.mmd.gameMode.difficultyD.index);

        // initializing Game Mode

        gameModeLayout.setLayout(Match.mmd.gameMode.allowedModes.Length, selectGameModeFunction);

        // With exactly two modes the labels are fixed text; with any other count, only the first
        // button is labeled, from allowedModes[0].
        if (gameModeLayout.childCount == 2)
        {
            gameModeLayout.setText(0, "BATTING");
            gameModeLayout.setText(1, "FULL MATCH");
        }
        else
            gameModeLayout.setText(0, Match.mmd.gameMode.allowedModes[0] + "");


        // default selection

        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            gameModeLayout.ButtonClick(Match.mmd.gameMode.defaultModeIndex);

        }
        else
        {
            gameModeLayout.ButtonClick(Match.mmd.gameMode.defaultModeIndex);

        }

    }


    void selectOversFunction(int index)
    {
        LoadGameMenu.instance.oversi = index;
        // allowedOvers and maxOversPerBowler are read in parallel, so index 1 picks the second
        // over count and its matching per-bowler limit.
        LoadGameMenu.overNo_ = Match.mmd.gameMode.allowedOvers[index];
        LoadGameMenu.instance.overLimitOfBowler = Match.mmd.gameMode.maxOversPerBowler[index];
    }

    void selectDifficultyFunction(int index)
    {
        Debug.LogError("SELECTED DIFFICULTY ---> " + LoadGameMenu.instance.diffModes[index]);
        // Stores the index, not the label text, as the difficulty.
        LoadGameMenu.diffMode_ = index;

    }

    void selectGameModeFunction(int index)
    {
        LoadGameMenu.gameMode_ = index;
    }

}
