/*
 * Serializable result of one won game, stored in the score file.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class Score {
    public int minutes;
    public int seconds;
    public int moves;
}
