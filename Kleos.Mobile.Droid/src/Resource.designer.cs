using Android.Runtime;

#pragma warning disable 1591

namespace Kleos.Mobile.Droid {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.0.0.73")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class String
		{
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}

		public partial class Style
		{
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}

		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		public class Transition {
			
			// aapt resource value: 0x7F150000
			public const int pspdf__popup_window_enter = 2132082688;
			
			// aapt resource value: 0x7F150001
			public const int pspdf__popup_window_exit = 2132082689;
			
			static Transition() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Transition() {
			}
		}
		
		public class Xml {
			
			// aapt resource value: 0x7F160000
			public const int image_share_filepaths = 2132148224;
			
			// aapt resource value: 0x7F160001
			public const int standalone_badge = 2132148225;
			
			// aapt resource value: 0x7F160002
			public const int standalone_badge_gravity_bottom_end = 2132148226;
			
			// aapt resource value: 0x7F160003
			public const int standalone_badge_gravity_bottom_start = 2132148227;
			
			// aapt resource value: 0x7F160004
			public const int standalone_badge_gravity_top_start = 2132148228;
			
			// aapt resource value: 0x7F160005
			public const int standalone_badge_offset = 2132148229;
			
			// aapt resource value: 0x7F160006
			public const int xamarin_essentials_fileprovider_file_paths = 2132148230;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
	}
}
#pragma warning restore 1591
