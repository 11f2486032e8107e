/*
 * Serializable data for one wave: number, enemy prefab and enemy count.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Waves
{
    public int waveCount;
    public GameObject enemyPrefab;
    public int enemyCount;
}
