/*
 * Keeps IdealScreenWeight at 2000; its Start runs no code.
 */
using UnityEngine;

public class TextMeshPatcherForAllScreens : MonoBehaviour
{
    private float IdealScreenWeight = 2000f;

    void Start()
    {
    }
}
