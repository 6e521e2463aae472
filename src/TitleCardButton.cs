/*
 * Animates the title card's continue button, speeding up its animator on hover and more on click.
 * On the first click it marks the parent TitleCard as continued, and later hovers and clicks are
 * ignored.
 */
using UnityEngine;

public class TitleCardButton : MonoBehaviour
{
    private float t_Start;
    private bool clicked = false;
    // Start is called before the first frame update
    void Start()
    {
        t_Start = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        t_Start += Time.deltaTime;
    }

    public void OnMouseEnter()
    {
        if(!clicked)
        {
            this.GetComponent<Animator>().speed = 2f;
            PlaySound.playSound(PlaySound.SoundName.ui_continue_hover);
        }
    }

    public void OnMouseExit()
    {
        if(!clicked)
        this.GetComponent<Animator>().speed = 1f;
    }

    private void OnMouseDown()
    {
        if (!clicked)
        {
            PlaySound.playSound(PlaySound.SoundName.ui_continue_click);
            this.GetComponent<Animator>().speed = 4f;
            this.clicked = true;
            // Expects a TitleCard on this object or one of its parents.
            this.GetComponentInParent<TitleCard>().continueButtonClicked = true;
        }
    }
}
