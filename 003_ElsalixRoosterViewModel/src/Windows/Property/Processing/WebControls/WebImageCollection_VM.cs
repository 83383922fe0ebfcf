/*
 * Caches one WebImage_VM per model Image. CreateItem returns the existing entry found through
 * WebImage_VM.IsMatch or creates and stores a new one, so repeated requests for the same image
 * share a single view model. Lookups scan the list in insertion order, and every removal, like
 * Cleanup, calls Cleanup on the view models it drops.
 */
using System.Collections;
using GalaSoft.MvvmLight;
using Image=Elsalix.Rooster.Model.Image;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls {
  public class WebImageCollection_VM : ViewModelBase {
    private ArrayList _collection;

    public WebImageCollection_VM() {
      _collection = new ArrayList();
    }

    public override void Cleanup() {
      foreach (WebImage_VM wiVM in _collection) {
        wiVM.Cleanup();
      }
      _collection.Clear();
      base.Cleanup();
    }

    public WebImage_VM CreateItem(Image image) {
      WebImage_VM wiVM = GetItem(image);
      if (wiVM == null) {
        wiVM = new WebImage_VM(image);
        _collection.Add(wiVM);
      }
      return wiVM;
    }

    public WebImage_VM GetItem(Image image) {
      WebImage_VM wiVMRet = null;
      foreach (WebImage_VM wiVM in _collection) {
        if (wiVM.IsMatch(image)) {
          wiVMRet = wiVM;
          break;
        }
      }
      return wiVMRet;
    }

    public void RemoveItem(Image image) {
      WebImage_VM wiVM = GetItem(image);
      if (wiVM != null) {
        wiVM.Cleanup();
        _collection.Remove(wiVM);
      }
    }

    /// <summary>
    /// The view model is cleaned up even when it is not in the list; in that case ArrayList.Remove
    /// changes nothing.
    /// </summary>
    public void RemoveItem(WebImage_VM webImageVM) {
      if (webImageVM != null) {
        webImageVM.Cleanup();
        _collection.Remove(webImageVM);
      }
    }
  }
}
