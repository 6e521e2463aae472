/*
 * Splits textToCut once at Start into chapter and act lists, with '#' and '<' acting as shared
 * open/close markers around each segment.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextCutter : MonoBehaviour
{

    public string textToCut;
    public List<string> act_texts;
    public List<string> chapter_texts;

    public string getChapterText(int lv)
    {
        // lv is 1-based: lv 1 returns the first chapter; lv 0 or beyond the count throws.
        return chapter_texts[lv - 1];
    }

	// Use this for initialization
	void Start ()
    {
        act_texts = new List<string>();
        chapter_texts = new List<string>();

        char[] selected_chars = textToCut.ToCharArray();
        string subtext = string.Empty;

        char hash_char = '#';
        char left_angle = '<';

        bool subtext_open = false;


        // A segment still open when the text ends is never added.
        foreach (char symbol in selected_chars)
        {
            if ((symbol == hash_char) || (symbol == left_angle))
            {
                // Either marker toggles, so the closing symbol alone picks the list: "#ab<" adds
                // "ab" to act_texts.
                subtext_open = !subtext_open;
                if (subtext_open == false)
                {
                    if (symbol == hash_char)
                        chapter_texts.Add(subtext);
                    else if (symbol == left_angle)
                        act_texts.Add(subtext);
                }
                subtext = string.Empty;
            }
            else if (subtext_open == true)
            {
                subtext += symbol;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
