/*
 * Another obstacle with only ObstacleBase behavior, decided by its inherited IsCar flag.
 */
using UnityEngine;

public class Car2 : ObstacleBase
{
}
