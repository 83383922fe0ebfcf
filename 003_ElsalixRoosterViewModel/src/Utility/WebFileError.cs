/*
 * Pairs a file path with a set of WEB_FILE_ERROR bits, both supplied once through the constructor
 * and exposed read-only.
 */
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Utility {
  public class WebFileError {
    public WebFileError(string filePath, WEB_FILE_ERROR errorBits) {
      ErrorBits = errorBits;
      FilePath = filePath;
    }

    public WEB_FILE_ERROR ErrorBits { get; private set; }
    public string FilePath { get; private set; }
  }
}
