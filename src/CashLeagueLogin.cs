/*
 * Serializable container whose only field, Result, holds LoginECLData and starts null.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CashLeagueLogin 
{
    public LoginECLData Result = null;
}
