/*
 * Types the Text component's starting content one character at a time. An optional button stays
 * hidden until the whole text is shown, and then Help.instance.textTypeFinish is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour
{

    private string message;
    private Text textComp;
    public float letterPause = 0.2f;
    public GameObject button;

    // Use this for initialization
    void Start()
    {
        textComp = GetComponent<Text>();

        // The text is captured at Start and then blanked, so text changed after Start is not
        // typed.
        message = textComp.text;
        textComp.text = "";

        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        if (button != null)
        {
            button.SetActive(false);
        }
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;
            // Each character waits one frame plus letterPause, so ten characters at 0.2 s take
            // just over 2 s.
            yield return 0;
            yield return new WaitForSeconds(letterPause);
        }
        Help.instance.textTypeFinish = true;
        if (button != null)
        {
            button.SetActive(true);
        }
    }
}
