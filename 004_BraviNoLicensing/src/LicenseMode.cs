/*
 * Kinds of license reported through IBraviNoLicense.Mode; the enum is marked serializable.
 */
using System;
using Microsoft.FSharp.Core;

namespace BraviNo.Licensing
{
    [Serializable]
    public enum LicenseMode
    {
      Trial,
      Personal,
      Enterprise,
      Tester
    }
}
