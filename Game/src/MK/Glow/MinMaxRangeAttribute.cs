/*
 * Field-only attribute holding a minimum and maximum limit, allowed once per field and inherited.
 */
using UnityEngine;
using System;

namespace MK.Glow
{
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
  public sealed class MinMaxRangeAttribute : PropertyAttribute
  {
    public float minLimit;
    public float maxLimit;
  }
}
