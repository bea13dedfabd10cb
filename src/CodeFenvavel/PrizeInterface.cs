/*
 * Declares the prize contract and a serializable rarity enum numbered from 1 for Common to 3 for
 * Rare.
 */
using System;
using UnityEngine;


  public interface IPrize{
     PrizeRarity PrizeRarity {get;}
     IPrize GivePlayerPrize();
     void DoMessageActions();
     void AddToUi(GameObject obj);
     bool HasAlreadyGotPrize();
     float StartWheelIconAnimation();
     IPrize Copy();

  }


[Serializable]
  public enum PrizeRarity{

    Common = 1,
    Moderate = 2,
    Rare = 3

  }
