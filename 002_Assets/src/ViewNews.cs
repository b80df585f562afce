/*
 * Declares an empty component; its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class ViewNews : MonoBehaviour
{
    public ViewNews()
    {
    }

    public void Start()
    {
    }

    private void Update()
    {
    }
}
