using UnityEngine;

/// <summary>
/// 字间距
/// Letter spacing of the Text on the same object, in percent of the font size: 100 leaves the
/// text as it is.
/// </summary>
public class LetterSpacing : MonoBehaviour
{
    public float spacing = 100f;
}
