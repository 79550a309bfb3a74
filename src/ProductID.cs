/*
 * Serializable pair of a product id and its consumable flag.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;


[System.Serializable]
public class ProductID
{
    public string id;
    public bool isConsumable;
}
