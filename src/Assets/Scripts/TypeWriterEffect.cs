/*
 * Reveals fullText on a UI Text one character at a time, one delay apart, using a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeWriterEffect : MonoBehaviour
{
    public string fullText;
    private string currentText = string.Empty;
    public float delay = 0.1f;

    private void Start()
    {
        StartCoroutine(ShowText());
    }

    IEnumerator ShowText()
    {
        // The bound is inclusive so the last step shows the whole string: 10 characters give 11
        // steps.
        for (int i = 0; i <= fullText.Length; i++)
        {
            currentText = fullText.Substring(0, i);
            GetComponent<Text>().text = currentText;

            yield return new WaitForSeconds(delay);
        }
    }
}
