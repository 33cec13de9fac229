/*
 * Serializable record of one card (rank, suit name, face-down flag), used when saving and
 * restoring games.
 */
using UnityEngine;

[System.Serializable]
 public class CardData {
     public int cardNumber;
     public string house;
     public bool isHidden;

     public CardData(int cardNumber, string house, bool isHidden){
         this.cardNumber = cardNumber;
         this.house = house;
         this.isHidden = isHidden;
     }
 }
