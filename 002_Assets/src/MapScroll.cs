/*
 * Keeps dragObj hidden from Awake until StartScroll is called to show it.
 */
using UnityEngine;

public class MapScroll : MonoBehaviour
{
    public GameObject dragObj;

    void Awake()
    {
        dragObj.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void StartScroll()
    {
        dragObj.SetActive(true);
    }
}
