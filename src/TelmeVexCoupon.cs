/*
 * Serializable coupon holding code, discount, expiry text and a DateTime expiry.
 */
using UnityEngine;

[System.Serializable]
public class TelmeVexCoupon
{
    public string coupon_code;
    public int discount;
    public string expiry_date;
    public System.DateTime unity_expiry_date;
}
