/*
 * Fills a chapter title card with the text for the loaded level and its chapter number. The raw
 * text passes through processText, which keeps quoted passages, turns '(' into line breaks and
 * adds line-height tags after each closing quote. Pressing Space advances the level and rebuilds
 * the card.
 */
using System;
using UnityEngine;

public class TextMeshController : MonoBehaviour
{
    public TMPro.TextMeshPro titleCardMesh;

    public TMPro.TextMeshPro actNumberMesh;
    public TextCutter srcText;

    /// <summary>
    /// Holds the last alpha passed to setAlpha; getAlpha returns this value rather than reading the
    /// meshes.
    /// </summary>
    private float alpha_copy = 1f;

    public void setAlpha(float f)
    {
        this.alpha_copy = f;
        foreach (TMPro.TextMeshPro t in this.gameObject.GetComponentsInChildren<TMPro.TextMeshPro>())
        {
            Color c = t.color;
            c.a = f;
            t.color = c;
        }
    }
    public float getAlpha()
    {
        return this.alpha_copy;
    }


    public int level = 4;
    // Start is called before the first frame update
    public void Start()
    {
        this.level = Data.getLevelIndex(Util.loadedLevelName());
        this.setup();
    }

   
    public void setup()
    {
        titleCardMesh.text = this.srcText.getChapterText(level);
        titleCardMesh.text = this.processText(titleCardMesh.text);
        this.actNumberMesh.text = "Chapter " + Util.loadedLevel();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            this.level++;
            this.setup();
        }
    }

    public string processText(string s)
    {
        string res = string.Empty;
        bool comment = false;
        bool commentStart = false;
        bool doNotAdd = false;
        // Example: "Hi" x "Yo"@ end becomes "Hi", tags, "Yo", tags, then " end". Text after a
        // closing quote is dropped until the next quote, and '@' resumes copying and stops later
        // quotes from toggling.
        foreach (char x in s.ToCharArray())
        {
            if (x == '@')
            {
                commentStart = false;
                doNotAdd = true;
                continue;
            }
            if(x == '(')
            {
                res += Environment.NewLine;
                continue;
            }
            if(commentStart && !comment)
            {
                if (x != '"') continue;
            }
            res += x;
            if(x == '"' && !doNotAdd)
            {
                commentStart = true;
                comment = !comment;
                if (comment) continue;

                res += "<line-height=140%>";
                res += Environment.NewLine;
                res += "<line-height=100%>";

            }
        }
        return res;
    }
}
