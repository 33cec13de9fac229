/*
 * Serializable snapshot of a game: counters, each stack's cards, the stock and the draw position.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameState {
    public int moves;
    public float time;
    public List<List<CardData>> upperSlots;
    public List<List<CardData>> lowerSlots;
    public List<CardData> deck;
    public int currentDeckCard;
}
