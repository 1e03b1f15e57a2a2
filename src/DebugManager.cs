/*
 * Holds debug switches that other code reads through read-only properties. Start picks a scenario
 * name from bugsToTest and sets the switches to that scenario's preset. Because test is set to the
 * first entry, no named branch matches and the final else leaves every switch false.
 */
using UnityEngine;

public class DebugManager : Singleton<DebugManager>
{
    #region VARIABLES
    /// <summary>
    /// Set only in Start and ChangeToTest; the properties below expose them without setters.
    /// </summary>
    private bool isToLost, isSkipTutorial, isSameColorsAlways,isPiecesPossiblesAlways, isToGiveDiamonds,isToMuteMusic,isToMuteSounds;

    private string test;
    /// <summary>
    /// Start compares scenario names by string value, so an entry's position decides which preset
    /// it selects. Entry 0 matches no branch.
    /// </summary>
    private string[] bugsToTest = new string[] {"no one","Return to game with Tunich and no more moves","Return to game with Tunich and already use diamonds","lostFast", "testFastTunich", "testUnlockMenu" };
    #endregion

    #region METHODS

    void Start()
    {
        // The lost and mute switches are cleared before the branch, so only the lostFast preset
        // turns isToLost on, and no preset turns muting on.
        isToLost = false;
        isToMuteMusic = false;
        isToMuteSounds = false;
        test = bugsToTest[0];

        if(test == bugsToTest[1])
        {
            isSkipTutorial = false;
            isPiecesPossiblesAlways = true;
            isSameColorsAlways = true;
            isToGiveDiamonds = false;
        }
        else if(test == bugsToTest[2])
        {
            isSkipTutorial = true;
            isPiecesPossiblesAlways = false;
            isSameColorsAlways = false;
            isToGiveDiamonds = true;
        }
        else if (test == bugsToTest[3])
        {
            isToLost = true;
            isSkipTutorial = false;
            isPiecesPossiblesAlways = false;
            isSameColorsAlways = false;
            isToGiveDiamonds = false;
        }
        else if (test == bugsToTest[4])
        {
            isSkipTutorial = true;
            isPiecesPossiblesAlways = true;
            isSameColorsAlways = true;
            isToGiveDiamonds = false;
        }
        else if (test == bugsToTest[5])
        {
            isSkipTutorial = false;
            isPiecesPossiblesAlways = false;
            isSameColorsAlways = false;
            isToGiveDiamonds = false;
        }
        else
        {
            isSkipTutorial = false;
            isPiecesPossiblesAlways = false;
            isSameColorsAlways = false;
            isToGiveDiamonds = false;
        }

    }

    private void ChangeToTest()
    {
        // Switches to the lostFast scenario. It matches that scenario's Start preset, except that
        // it also skips the tutorial.
        test = bugsToTest[3];
        isToLost = true;
        isSkipTutorial = true;
        isPiecesPossiblesAlways = false;
        isSameColorsAlways = false;
        isToGiveDiamonds = false;
    }

    public void InitializeSingleton()
    {
      
    }

    public bool IsToLost
    {
        get { return isToLost; }
    }

    public bool IsToMuteSounds
    {
        get { return isToMuteSounds; }
    }

    public bool IsToMuteMusic
    {
        get { return isToMuteMusic; }
    }

    /// <summary>
    /// Returns the array itself rather than a copy, so changes made by a caller affect the scenario
    /// names this object compares against.
    /// </summary>
    public string[] BugsToTest
    {
        get { return bugsToTest; }
    }

    public string Test
    {
        get { return test; }
    }

    public bool IsToGiveDiamonds
    {
        get { return isToGiveDiamonds; }
    }
    public bool IsSameColorsAlways
    {
        get { return isSameColorsAlways; }
    }
    public bool IsPiecesPossiblesAlways
    {
        get { return isPiecesPossiblesAlways; }
    }

    public bool IsSkipTutorial
    {
        get { return isSkipTutorial; }
    }
    #endregion
}
