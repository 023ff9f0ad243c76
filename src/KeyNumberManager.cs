/*
 * Empty component: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class KeyNumberManager : MonoBehaviour

    {

    public KeyNumberManager()
    {

    }

    void Start()
    {

    }


    void Update()
    {

    }
}
