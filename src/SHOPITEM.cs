/*
 * Serializable data for one shop entry with a currency type and per-region prices.
 */
using UnityEngine;

[System.Serializable]
public class SHOPITEM
{
	public string name;
	public bool skill;
	public int UniqueID;
	public int currencyType;
	public int price;
	public int priceENG;
	public int priceJP;
	public int priceHK;
}
