/*
 * An empty MonoBehaviour; its Start and Update bodies do nothing.
 */
using UnityEngine;

public class AIDifficultyEnum : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }
}
