/*
 * Serializable item record: string id, name, description and two integer prices.
 */
using UnityEngine;
using System;

[Serializable]
public class MOBAGE_ITEM {
	public	string	name;
	public	string	id;
	public	int		price;					// 가격.
	public	int		ruby;					// 가격.
	public	string	description;
}
