/*
 * Value type pairing a name with a parameter, both set by its constructor.
 */
using UnityEngine;

struct AnimatorDefine
{
    public string name;
    public string parameter;

    public AnimatorDefine(string name, string parameter)
    {
        this.name = name;
        this.parameter = parameter;
    }
}
