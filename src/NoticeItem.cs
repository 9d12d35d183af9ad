/*
 * Holds one notice's numeric id and text as parsed from the notice list.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class NoticeItem
{
    public int id = 0;
    public string content = null;
}
