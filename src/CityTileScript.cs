/*
 * Unity component storing two public integers, which Unity serializes and shows in the Inspector.
 */
using UnityEngine;

public class CityTileScript : MonoBehaviour
{
    public int TileNumber;

    public int CityTile;
}
