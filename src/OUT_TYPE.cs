/*
 * Dismissal kinds; NULL is zero and default, BOLD_CATCH_LBW separate from BOLD, CATCH, LBW.
 */
using System;

/// <summary>Local OUT_TYPE enumerator</summary>
[Serializable]
public enum OUT_TYPE
{
  NULL,
  BOLD_CATCH_LBW,
  RUNOUT,
  BOLD,
  CATCH,
  LBW,
  WK_CAUGHT,
}
