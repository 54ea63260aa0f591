/*
 * Holds one brick's type, its scene object and integer grid position.
 */
using UnityEngine;

public struct Brick
{
    int type;
    GameObject gameobject;
    int x;
    int y;
    int z;
}
