/*
 * Read-only license contract: validity dates, license and operation modes, expiry and registration
 * flags, and the license's raw XML document.
 */
using System;
using System.Xml;
using Microsoft.FSharp.Core;

namespace BraviNo.Licensing
{
    public interface IBraviNoLicense
    {
      DateTime StartDate { get; }

      DateTime EndDate { get; }

      LicenseMode Mode { get; }

      bool IsAboutToExpire { get; }

      XmlDocument RawLicense { get; }

      bool MustRegister { get; }

      ProductOperationMode OperationMode { get; }
    }
}
