using UnityEngine;

/// <summary>
/// Komponent ui clickable sluzy do oznaczania ze dany obiekt na ktory sie klinelo w GUI jest clickable.
/// Dodatkowo pozwala obsluzyc reakjce na zdarzenie.
/// </summary>
public interface UI_Action
{
    /// <summary>
    /// Runs the reaction when the clicked GUI object is activated.
    /// </summary>
    void trigger();
}
