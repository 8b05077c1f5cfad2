/*
 * Builds random smoothie orders and checks fruits as they arrive. CreateOrder fills SmoothieOrder
 * and a working copy, SmoothieRequriedFruits. DropFruit spawns a fruit and blocks further drops.
 * AddFruit tints the smoothie and removes one matching required fruit, then starts GameOver on a
 * wrong fruit or LevelFinished when none remain. Pointers mark the fruits still needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SmoothieManager : MonoBehaviour
{
	/// <summary>
	/// Values 0 to 5 index Pointers and UsedFruits and are the ints passed to AddFruit and
	/// DropFruit, so those arrays must follow this order.
	/// </summary>
	public enum Fruits
	{
		Melon,
		Apple,
		Orange,
		Lemon,
		Banana,
		Kiwi
	}

	public Material SmoothieMat;

	public Material FinishedSmoothieMat;

	public Color CurrentSmoothieColor = Color.white;

	public GameObject[] Pointers;

	public GameObject[] UsedFruits;

	public List<Fruits> FruitsInSmoothie = new List<Fruits>();

	public List<Fruits> SmoothieOrder = new List<Fruits>();

	public List<Fruits> SmoothieRequriedFruits = new List<Fruits>();

	public Transform FruitSpawn;

	public GameObject FinishedSmoothie;

	private GameManager GM;

	private bool CanAddFruit = true;

	private void Start()
	{
		GM = GetComponent<GameManager>();
		FinishedSmoothie.SetActive(false);
	}

	public void CreateOrder()
	{
		ResetSmoothie();
		// Integer Random.Range excludes its maximum, so an order has 2 to 10 fruits, each drawn
		// from the six kinds, with repeats allowed.
		int fruitCount = UnityEngine.Random.Range(2, 11);
		for (int i = 0; i < fruitCount; i++)
		{
			SmoothieOrder.Add((Fruits)UnityEngine.Random.Range(0, Enum.GetValues(typeof(Fruits)).Length));
		}
		for (int j = 0; j < SmoothieOrder.Count; j++)
		{
			SmoothieRequriedFruits.Add(SmoothieOrder[j]);
		}
		ShowPointers();
	}

	public void AddFruit(int Fruit)
	{
		GM.SM.BlendSound();
		// Each fruit is averaged with the current colour, so later fruits weigh most: white plus
		// red gives (1, 0.5, 0.5), and adding green then gives (0.5, 0.75, 0.25).
		if (Fruit == (int)Fruits.Melon)
		{
			CurrentSmoothieColor = CombineColors(CurrentSmoothieColor, Color.red);
		}
		if (Fruit == (int)Fruits.Apple)
		{
			CurrentSmoothieColor = CombineColors(CurrentSmoothieColor, Color.green);
		}
		if (Fruit == (int)Fruits.Banana)
		{
			CurrentSmoothieColor = CombineColors(CurrentSmoothieColor, Color.yellow);
		}
		if (Fruit == (int)Fruits.Kiwi)
		{
			CurrentSmoothieColor = CombineColors(CurrentSmoothieColor, Color.green);
		}
		if (Fruit == (int)Fruits.Lemon)
		{
			CurrentSmoothieColor = CombineColors(CurrentSmoothieColor, Color.yellow);
		}
		if (Fruit == (int)Fruits.Orange)
		{
			CurrentSmoothieColor = CombineColors(CurrentSmoothieColor, Convert(255f, 165f, 0f));
		}
		// The liquid is drawn at alpha 0.8 while filling, against 0.5 after a reset.
		SmoothieMat.color = new Color(CurrentSmoothieColor.r, CurrentSmoothieColor.g, CurrentSmoothieColor.b, 0.8f);
		FruitsInSmoothie.Add((Fruits)Fruit);
		bool required = false;
		// Only the first match is removed, so a fruit ordered twice must be added twice.
		for (int i = 0; i < SmoothieRequriedFruits.Count; i++)
		{
			if ((int)SmoothieRequriedFruits[i] == Fruit)
			{
				required = true;
				SmoothieRequriedFruits.RemoveAt(i);
				break;
			}
		}
		if (!required)
		{
			Debug.Log("Wrong Smoothie ingredient!");
			GM.StartCoroutine(GM.GameOver());
		}
		else if (SmoothieRequriedFruits.Count == 0)
		{
			Debug.Log("Smoothie Finished!");
			GM.StartCoroutine(GM.LevelFinished());
			FinishedSmoothie.SetActive(true);
			FinishedSmoothieMat.color = CurrentSmoothieColor;
		}
		ShowPointers();
		CanAddFruit = true;
	}

	public void DropFruit(int Fruit)
	{
		GM.SM.ClickSound();
		// The click sound plays even when the drop is refused, which happens while paused or while
		// a previous fruit is still pending.
		if (!CanAddFruit || GM.PauseGame)
		{
			return;
		}
		GameObject fruitCopy = (GameObject)UnityEngine.Object.Instantiate(UsedFruits[Fruit], FruitSpawn.position, UsedFruits[Fruit].transform.rotation);
		FruitDrop drop = fruitCopy.GetComponent<FruitDrop>();
		drop.FruitID = Fruit;
		drop.enabled = true;
		drop.GM = GM;
		// Stays false until AddFruit or ResetSmoothie sets it back, so only one fruit is in flight
		// at a time.
		CanAddFruit = false;
	}

	public void ResetSmoothie()
	{
		CurrentSmoothieColor = Color.white;
		SmoothieMat.color = new Color(CurrentSmoothieColor.r, CurrentSmoothieColor.g, CurrentSmoothieColor.b, 0.5f);
		SmoothieOrder.Clear();
		FruitsInSmoothie.Clear();
		SmoothieRequriedFruits.Clear();
		DisablePointers();
		CanAddFruit = true;
	}

	private void DisablePointers()
	{
		for (int i = 0; i < Pointers.Length; i++)
		{
			Pointers[i].SetActive(false);
		}
	}

	public void ShowPointers()
	{
		DisablePointers();
		// A kind ordered several times activates the same pointer once per copy, so the pointer
		// stays on until every copy is added.
		for (int i = 0; i < SmoothieRequriedFruits.Count; i++)
		{
			Pointers[(int)SmoothieRequriedFruits[i]].SetActive(true);
		}
	}

	/// <summary>
	/// Averages the colours channel by channel, alpha included.
	/// </summary>
	public static Color CombineColors(params Color[] aColors)
	{
		Color color = new Color(0f, 0f, 0f, 0f);
		foreach (Color aColor in aColors)
		{
			color += aColor;
		}
		color /= aColors.Length;
		return color;
	}

	/// <summary>
	/// Maps channels from 0 to 255 into Unity's 0 to 1 range; for example, 165 becomes about 0.647.
	/// </summary>
	private Color Convert(float r, float g, float b)
	{
		Debug.Log(new Color(r / 255f, g / 255f, b / 255f));
		return new Color(r / 255f, g / 255f, b / 255f);
	}
}
