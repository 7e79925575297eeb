/*
 * Holds an integer and an object, both given to the constructor, as public fields.
 */
using UnityEngine;

public class AnimatorOp
{
    public int SetMethod;
    public object SetParam;

    public AnimatorOp(int SetMethod, object SetParam)
    {
        this.SetMethod = SetMethod;
        this.SetParam = SetParam;
    }
}
