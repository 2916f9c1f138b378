// Stand-in for the NativeShare plug-in: Share prints what would be shared.
using UnityEngine;

public class NativeShare
{
    string text;

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share() => Debug.Log("Share: " + text);
}
