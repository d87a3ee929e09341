/*
 * Static upgrade prices, the shared currency balance and the chosen vehicle's stats, shared
 * between the garage and vehicle setup.
 */
using UnityEngine;
using EVP;

public class GarageConstants : MonoBehaviour
{    
    public static int accelerationPrice = 150, maxSpeedPrice = 150, handlingPrice = 200, brakingPrice = 200, vCurrency;
    public static float currentAcceleration, currentMaxSpeed, currentHandling, currentBraking;
}
