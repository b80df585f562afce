// Stand-in for NGUI's UIAtlas: keeps its material.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial { get; set; }
}
