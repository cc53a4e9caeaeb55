/*
 * Holds the tool picture and loading flag shown by the drawing view, driven by Prism events
 * delivered on the UI thread. A tool-selected event clears the picture and turns loading on, and a
 * tool-update event reads the tool's bitmap from the repository on a worker thread. Either clear
 * event empties the picture. The shared _loads counter numbers requests so that only the newest
 * one sets the image and ends loading.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using IXVANOR.Mapping.Tool.DataContracts.Models;
using IXVANOR.Cam.GenericCamUI.EventManager;
using IXVANOR.Cam.GenericCamUI.Helpers;
using IXVANOR.CamData.Repository.Contracts;
using IXVANOR.External.Logger;
using Prism.Events;

namespace IXVANOR.Cam.GenericCamUI.DrawingModule.ViewModels
{
	/// <summary>
	/// View model
	/// </summary>
	public class DrawingViewModel : NotifyPropertyChanged
	{
		#region Private Variables

		private readonly ICamDataRepository _camDataRepository;

		private Image _image;

	    private bool _isLoading;

		/// <summary>
		/// Example: an update takes number 1, then a selection raises the counter to 2, so when the
		/// first update finishes, 1 no longer matches 2 and its image is dropped while loading
		/// stays on.
		/// </summary>
		private int _loads;

		#endregion Private Variables

		#region Property(ies)(Public)

		public bool IsLoading
		{
			get { return _isLoading; }
			set { SetField(ref _isLoading, value, "IsLoading"); }
		}

		public Image ToolImage
		{
			get { return _image; }
			set { SetField(ref _image, value, "ToolImage"); }
		}

		#endregion Property(ies)(Public)

		#region Constructors

		/// <summary>
		/// Main view model constructor
		/// </summary>
		/// <param name="camDataRepository"></param>
		/// <param name="eventAggregator"></param>
		public DrawingViewModel(IEventAggregator eventAggregator, ICamDataRepository camDataRepository)
		{
			_camDataRepository = camDataRepository;

			eventAggregator.GetEvent<UpdateToolEvent>().Subscribe(SetToolImage, ThreadOption.UIThread);
			eventAggregator.GetEvent<ToolSelectedEvent>().Subscribe(SetLoadingIndicator, ThreadOption.UIThread);

			eventAggregator.GetEvent<ClearDrawingViewEvent>().Subscribe(ClearPicture, ThreadOption.UIThread);
			eventAggregator.GetEvent<ClearRegionsEvent>().Subscribe(ClearPicture, ThreadOption.UIThread);
		}

		#endregion Constructors

		#region Private Methods

		private void SetLoadingIndicator(object payload)
		{
            // Clears the previous tool's picture so it is not shown while the next one loads.
            ClearPicture();
            IsLoading = true;
			_loads++;
		}

	    private void ClearPicture()
	    {
	        ToolImage = null;
	    }

		private async void SetToolImage(Tool tool)
		{
			var load = ++_loads;
			using (new ActivityScope(Logger.Source, "DrawingViewModel: Setting Tool Image"))
			{
                try
                {
                    // Result blocks only the worker thread; a failure in GetImage surfaces here
                    // and is logged by the catch below.
                    var image = await Task.Run(() => GetImage(tool).Result);
					if (load == _loads)
					{
						ToolImage = image;
					}
                }
                catch (Exception ex)
                {
                    Logger.Error("Error occurred in DrawingModule");
                    Logger.Error(string.Format("Exception {0} occurred with message:\n{1}", ex, ex.Message));
                }
                finally
                {
					// Because this check sits in the finally block, the newest request turns
					// loading off whether it succeeded or failed.
					if (load == _loads)
					{
						IsLoading = false;
					}
                }
			}
		}

		private async Task<Image> GetImage(Tool tool)
		{
			// A null tool gives a null image, which leaves the picture empty.
			if (tool == null)
			{
				return null;
			}

			using (var toolPackage = await _camDataRepository.ExtractBitmapFromPackage(tool.Id))
			{
				// The repository signals "no bitmap" with Stream.Null, which falls through to a
				// null result.
				if (toolPackage != Stream.Null)
				{
					using (var image = new Bitmap(toolPackage))
					{
						// Copies the bitmap so the returned image no longer depends on the stream
						// that is disposed at the end of the using block.
						return new Bitmap(image);
					}
				}
			}

			return null;
		}

		#endregion Private Methods
	}
}
