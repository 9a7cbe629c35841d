/*
 * Registers with NotificationCenter under the names playYes, playNo and playSurprise, which match
 * this component's methods. Each of those methods sets the matching Animator trigger.
 */
using UnityEngine;

public class ShowDinosaurAnimator : MonoBehaviour
{
    public Animator animator;

    public int aniNum;
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "playYes");
        NotificationCenter.DefaultCenter.AddObserver(this, "playNo");
        NotificationCenter.DefaultCenter.AddObserver(this, "playSurprise");
    }

    // Update is called once per frame
    void Update()
    {
        playRandonAnimation();
    }

    public void playRandonAnimation()
    {
        
    }
    public void playYes()
    {
        animator.SetTrigger("yes");
    }
    public void playNo()
    {
        animator.SetTrigger("no");
    }
    public void playSurprise()
    {

        // Ends the Animator's recorder playback mode before setting the surprised trigger.
        animator.StopPlayback();
        animator.SetTrigger("surprised");
    }

}
