/*
 * Collects animation starts, character deletions and character creations in static queues and
 * carries them out in one pre-render pass. playAnim_Synched plays at once while
 * PreRenderList.inPreRender is set and otherwise queues a playAnimationObject. preRenderStuff
 * drains the animation, deletion and creation queues in that order, setting PreRenderList.didStuff
 * for each entry handled, then calls MultiPosiControl.m.PreRender and OnPreRender on every
 * CloudAnimator found.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queued in deleteChars; preRenderStuff destroys the held object and clears selection if it was
/// selected.
/// </summary>
public class charDeleteObject
{
    public GameObject deleteObject;
    public charDeleteObject(GameObject deleteObject)
    {
        this.deleteObject = deleteObject;
    }
}

/// <summary>
/// Queued in createChars; preRenderStuff passes these fields unchanged to Data.createCharacter.
/// </summary>
public class charCreateObject
{
    public string color;
    public int direc;
    public bool selected;
    public Vector3 posi;
    public Field destination;

    public charCreateObject(string color, int direc, bool selected, Vector3 posi, Field destination)
    {
        this.color = color;
        this.direc = direc;
        this.selected = selected;
        this.posi = posi;
        this.destination = destination;
    }


}

public class playAnimationObject
{
    public string name;
    public float speed;
    public int direc;
    public Field from;
    public float startTime;
    public Animator animator;
    public bool adjustZ;

    public int id;
    /// <summary>
    /// Each construction takes the current counter and increments it, so ids start at 0 and follow
    /// creation order; being static, the counter is not reset between scenes.
    /// </summary>
    private static int parent_id = 0;
    public playAnimationObject(Animator animator, string name, float speed, int direc, Field from, float startTime, bool adjustZ)
    {
        this.name = name;
        this.speed = speed;
        this.direc = direc;
        this.from = from;
        this.startTime = startTime;
        this.animator = animator;
        this.adjustZ = adjustZ;


        this.id=parent_id;
        parent_id++;
    }
}

public class SynchAnimation : MonoBehaviour
{

    public static List<playAnimationObject> animObjects = new List<playAnimationObject>();

    public static List<charDeleteObject> deleteChars = new List<charDeleteObject>();
    public static List<charCreateObject> createChars = new List<charCreateObject>();

    public static bool disableAllAnimations=false;

    public static void playAnim_Synched(Animator animator, string name, float speed, int direc, Field from, float startTime, bool adjustZ)
    {
        // During the pre-render pass the animation plays immediately; otherwise it waits in
        // animObjects until the next preRenderStuff call.
        if (PreRenderList.inPreRender)
        {
            playAnimation_direct(animator, name, speed, direc, from, startTime,adjustZ);
        }
        else
        {
            animObjects.Add(new playAnimationObject(animator, name, speed, direc, from, startTime, adjustZ));
        }
    }
    /// <summary>
    /// Overload that always adjusts z.
    /// </summary>
    public static void playAnim_Synched(Animator animator, string name, float speed, int direc, Field from, float startTime)
    {
        playAnim_Synched(animator, name, speed, direc, from, startTime, true);
    }


    public static void playAnimation_direct(Animator animator, string name, float speed, int direc, Field from, float startTime, bool adjustZ)
    {
        // Unity reports a destroyed Animator as null, so queued entries whose animator was
        // destroyed are skipped.
        if (animator == null) return;


        animator.speed = speed;
        // Plays the named state on layer 0, starting at normalized time startTime.
        animator.Play(name, 0, startTime);

        // Searched on the animator's object and its parents; if none is found and from is set, the
        // next block throws.
        ConvertPosition convertPosition = animator.GetComponentInParent<ConvertPosition>();

        if (from != null)
        {
            // The field's A_ and B_ are copied before alignPosition so that it places the object
            // using the destination field's values.
            convertPosition.A_ = from.A_;
            convertPosition.B_ = from.B_;
            Vector3 oldPosi = convertPosition.transform.position;

            Vector3 newPosi = Vector3.zero;

            convertPosition.alignPosition(Data.d.isRetinaMode());
            newPosi = convertPosition.transform.position;
            // With adjustZ false only x and y follow the field: an old z of 5 stays 5 whatever
            // alignPosition produced.
            if (!adjustZ) newPosi.z = oldPosi.z;

            convertPosition.transform.position = newPosi;
        }
    }




    public static void preRenderStuff()
    {
        // When set, the whole pass is skipped, so the queues are neither played nor cleared and
        // MultiPosiControl and the clouds are not updated.
        if (disableAllAnimations) return;

        foreach (playAnimationObject animObject in animObjects)
        {
            playAnimation_direct(animObject.animator, animObject.name, animObject.speed, animObject.direc, animObject.from, animObject.startTime,animObject.adjustZ);
            PreRenderList.didStuff = true;
        }
        animObjects.Clear();
		


        foreach (charDeleteObject obj in deleteChars)
        {
            // Selection is cleared first so Data.d.currentlySelected never points at a removed
            // Navigator_New.
            if (Data.d.currentlySelected == obj.deleteObject.GetComponent<Navigator_New>())
            {
                Data.d.currentlySelected = null;
            }
            // Destroy takes effect later in the frame, so the object's Navigator_New can still be
            // fetched for the explicit OnDestroy call.
            Destroy(obj.deleteObject);
            obj.deleteObject.GetComponent<Navigator_New>().OnDestroy();
            PreRenderList.didStuff = true;
        }
        deleteChars.Clear();

        foreach (charCreateObject obj in createChars)
        {
            Data.createCharacter(obj.color, obj.posi, obj.selected, obj.direc, obj.destination);
            PreRenderList.didStuff = true;
        }
        createChars.Clear();


        // m is null when no MultiPosiControl has registered itself, and the call is then skipped.
        if (MultiPosiControl.m != null)
        {
            MultiPosiControl.m.PreRender();
        }

        // Searched anew on each pass, so clouds added or removed since the last pass are picked
        // up.
        CloudAnimator[] cloudAnimators = GameObject.FindObjectsOfType<CloudAnimator>();
        foreach (CloudAnimator cloudAnimator in cloudAnimators)
        {
            cloudAnimator.OnPreRender();
        }

    }
}
