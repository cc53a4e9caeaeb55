/*
 * Registers the drawing view in the Unity container as a named, container-controlled registration
 * and places a resolved instance into the drawing region when Prism initializes the module.
 */
using IXVANOR.Cam.GenericCamUI.Constants;
using IXVANOR.Cam.GenericCamUI.DrawingModule.Views;
using Prism.Modularity;
using Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace IXVANOR.Cam.GenericCamUI.DrawingModule.Module
{
	[Module(ModuleName = "DrawingModule")]
	public class DrawingModule : IModule
	{
		#region Private Variables

		private readonly IUnityContainer _unityContainer;
		private readonly IRegionManager _regionManager;

		#endregion Private Variables

		#region Public Constructor

		public DrawingModule(
			IUnityContainer unityContainer,
			IRegionManager regionManager)
		{
			_unityContainer = unityContainer;
			_regionManager = regionManager;
		}

		#endregion Public Constructor

		#region Public Methods

		///<summary>
		/// Notifies the module that it has be initialized.
		///</summary>
		public void Initialize()
		{
			// ContainerControlledLifetimeManager keeps one instance of this registration for the
			// container's lifetime.
			_unityContainer.RegisterType<object, DrawingView>(
							name: typeof(DrawingView).Name,
							lifetimeManager: new ContainerControlledLifetimeManager());

			// Runs after registration, so the view is added to the region as the module starts.
			AddViewsToRegion();
		}

		public void AddViewsToRegion()
		{
			var view = _unityContainer.Resolve<DrawingView>();

			// The region must already exist in the region manager under this name.
			var region = _regionManager.Regions[RegionNames.DrawingRegion];
			region.Add(view, typeof(DrawingView).Name);
			// Activating makes the added view the active view of the region.
			region.Activate(view);
		}
		#endregion
	}
}
