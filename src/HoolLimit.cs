/*
 * Holds HookTrigger references for five directions around an object.
 */
using UnityEngine;

public class HoolLimit : MonoBehaviour {
    public HookTrigger front;
    public HookTrigger back;
    public HookTrigger left;
    public HookTrigger right;
    public HookTrigger down;

}
