/*
 * Product operation levels exposed by IBraviNoLicense.OperationMode, with Unknown as one member.
 */
using System;
using Microsoft.FSharp.Core;

namespace BraviNo.Licensing
{
    [Serializable]
    public enum ProductOperationMode
    {
      Lite,
      FeaturesAndSupport,
      FeaturesOnly,
      Unknown
    }
}
