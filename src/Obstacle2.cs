/*
 * Obstacle with no additions to ObstacleBase; IsCar decides how hits end.
 */
using UnityEngine;

public class Obstacle2 : ObstacleBase
{
}
