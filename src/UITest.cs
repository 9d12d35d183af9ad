/*
 * Placeholder component: Start calls Load, and every method body is empty.
 */
using DG.Tweening;
using UnityEngine;

public class UITest : MonoBehaviour
{
    private void Awake()
    {
    }

    private void Start()
    {
        Load();
    }

    private void Load()
    {
    }

    private void Update()
    {
    }
}
