/*
 * Declares the merchant categories Vegetables and Materials, with None at zero.
 */
using UnityEngine;

[System.Serializable]
public enum MerchantCategory
{
    None,
    Vegetables,
    Materials
}
