using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Types the tutorial texts letter by letter; when a text is typed the tutorial moves on a step:
/// steps 1, 5 and 7 deal the tutorial's pieces, steps 3 and 9 show the tutorial button, and at
/// step 11 play waits for the tap on the bonus meter.
/// </summary>
public class TutorialTextsHandler : MonoBehaviour
{
    public static TutorialTextsHandler instance;

    public Text tx;
    public List<LocalizedString> texts;
    public float timeLetter = 0.03f;

    string textToType = string.Empty;
    int letters;
    float time;
    bool isTyping;

    void Awake()
    {
        instance = this;
    }

    public void TypeAText(int index)
    {
        textToType = texts[index];
        letters = 0;
        time = 0;
        tx.text = string.Empty;
        isTyping = true;
    }

    void Update()
    {
        if (!isTyping)
        {
            return;
        }

        time += Time.deltaTime;
        while (time >= timeLetter && letters < textToType.Length)
        {
            time -= timeLetter;
            letters++;
        }
        tx.text = textToType.Substring(0, letters);

        if (letters == textToType.Length)
        {
            isTyping = false;
            TextTyped();
        }
    }

    void TextTyped()
    {
        CanvasUI.instance.tutorialSteps++;
        int step = CanvasUI.instance.tutorialSteps;

        if (step == 1 || step == 5 || step == 7)
        {
            GameController.instance.GeneratePieces();
        }
        else if (step == 3 || step == 9)
        {
            CanvasUI.instance.ShowButtonTutorial();
        }
    }
}
