/*
 * Wraps a model Image for display by decoding its bytes into a WPF BitmapImage and exposing the
 * image's pixel height and width. Decoding happens in the constructor and again on each Refresh,
 * which replaces the previous bitmap. Decode errors, whether thrown or reported through
 * DecodeFailed, are passed to GH.Oops and are not propagated.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.ElsalixFrame.Utilities;
using Image=Elsalix.Rooster.Model.Image;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls {
  public class WebImage_VM : ViewModelBase {
    private BitmapImage _bitmapImageSrc;

    public WebImage_VM(Image image) {
      Image = image;
      initBitmapImage(image);
      NameVM = new Name_VM(image);
    }

    /// <summary>
    /// BitmapImage of image
    /// </summary>
    public BitmapImage BitmapImageSrc {
      get { return _bitmapImageSrc; }
      // The pixel sizes are read from the bitmap and become 0 when it is null, as happens after
      // Cleanup.
      set {
        _bitmapImageSrc = value;
        ImageHeight = _bitmapImageSrc != null ? _bitmapImageSrc.PixelHeight : 0;
        ImageWidth = _bitmapImageSrc != null ? _bitmapImageSrc.PixelWidth : 0;
        RaisePropertyChanged("BitmapImageSrc");
      }
    }

    /// <summary>
    /// ViewModel for Name property of model object
    /// </summary>
    public Name_VM NameVM { get; private set; }

    /// <summary>
    /// Corresponding model Image
    /// </summary>
    public Image Image { get; private set; }

    /// <summary>
    /// Height of image
    /// </summary>
    public double ImageHeight { get; private set; }

    /// <summary>
    /// Width of image
    /// </summary>
    public double ImageWidth { get; private set; }

    public override void Cleanup() {
      if (NameVM != null) {
        NameVM.Cleanup();
        NameVM = null;
      }
      BitmapImageSrc = null;
      base.Cleanup();
    }

    /// <summary>
    /// Compares with == against the model Image; WebImageCollection_VM uses this to find the entry
    /// for an image.
    /// </summary>
    public bool IsMatch(Image image) {
      return Image == image;
    }

    /// <summary>
    /// Refresh the image shown here
    /// </summary>
    public void Refresh() {
      initBitmapImage(Image);
    }

    private void initBitmapImage(Image image) {
      // Detaches the handler from the old bitmap so it no longer reports decode failures here. The
      // field is cleared without notification, and a new bitmap is published through the
      // BitmapImageSrc setter only if decoding succeeds.
      if (_bitmapImageSrc != null) {
        _bitmapImageSrc.DecodeFailed -= BitmapImageSrcOnDecodeFailed;
        _bitmapImageSrc = null;
      }
      try {
        // A null Bytes array makes the MemoryStream constructor throw, and the catch below reports
        // that exception.
        MemoryStream imageStream = new MemoryStream(image.Bytes);
        BitmapImage biSrc = new BitmapImage();
        biSrc.DecodeFailed += BitmapImageSrcOnDecodeFailed;
        // Source properties must be set between BeginInit and EndInit; with OnLoad the whole image
        // is decoded during EndInit, so the stream is not read afterwards.
        biSrc.BeginInit();
        biSrc.StreamSource = imageStream;
        biSrc.CacheOption = BitmapCacheOption.OnLoad;
        biSrc.EndInit();
        System.Windows.Controls.Image ctrlImage = new System.Windows.Controls.Image();
        ctrlImage.Source = biSrc;
        BitmapImageSrc = biSrc;
      }
      catch (Exception ex) {
        GH.Oops("Halogen", "WebImage_VM", "initBitmapImage", "", ex, OOPS.CAUGHT_EXCEPTION);
      }
    }

    private void BitmapImageSrcOnDecodeFailed(object sender, ExceptionEventArgs exceptionEventArgs) {
      GH.Oops("ViewModel", "WebImage_VM", "BitmapImageSrcOnDecodeFailed", "", exceptionEventArgs.ErrorException, OOPS.CAUGHT_EXCEPTION);
    }
  }
}
