/*
 * Validation result that pairs the previous and new license with an error flag and message.
 */
using Microsoft.FSharp.Core;

namespace BraviNo.Licensing
{
    public interface IValidateLicenseOutput
    {
      IBraviNoLicense PreviousLicense { get; }

      IBraviNoLicense NewLicense { get; }

      bool HasError { get; }

      string ValidationError { get; }
    }
}
