/*
 * Obstacle with only ObstacleBase behavior, governed by its IsCar flag.
 */
using UnityEngine;

public class Obstacle1 : ObstacleBase
{
}
