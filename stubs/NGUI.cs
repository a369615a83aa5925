// Stand-in for the NGUI widgets the scripts read and write (UILabel, UISlider, UITexture): plain
// components holding the value. Not NGUI's code.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}
