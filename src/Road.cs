/*
 * Holds the run's score and coin count, which the example sets.
 */
using System;
using UnityEngine;

[Serializable]
public class Road : MonoBehaviour
{
	public int score;
	public int coins;
}
