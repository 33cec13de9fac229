/*
 * Data for one card: number, house, hidden flag and sprite.
 */
using UnityEngine;

public struct CardDetails
{
    public int cardNumber;
    public string house;
    public bool isHidden;
    public Sprite sprite;
}
