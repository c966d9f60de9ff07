#pragma warning disable 1591

namespace TumblrLight
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
			global::Refractored.Fab.Resource.Attribute.fab_colorDisabled = global::TumblrLight.Resource.Attribute.fab_colorDisabled;
			global::Refractored.Fab.Resource.Attribute.fab_colorNormal = global::TumblrLight.Resource.Attribute.fab_colorNormal;
			global::Refractored.Fab.Resource.Attribute.fab_colorPressed = global::TumblrLight.Resource.Attribute.fab_colorPressed;
			global::Refractored.Fab.Resource.Attribute.fab_colorRipple = global::TumblrLight.Resource.Attribute.fab_colorRipple;
			global::Refractored.Fab.Resource.Attribute.fab_shadow = global::TumblrLight.Resource.Attribute.fab_shadow;
			global::Refractored.Fab.Resource.Attribute.fab_size = global::TumblrLight.Resource.Attribute.fab_size;
			global::Refractored.Fab.Resource.Attribute.layoutManager = global::TumblrLight.Resource.Attribute.layoutManager;
			global::Refractored.Fab.Resource.Attribute.reverseLayout = global::TumblrLight.Resource.Attribute.reverseLayout;
			global::Refractored.Fab.Resource.Attribute.spanCount = global::TumblrLight.Resource.Attribute.spanCount;
			global::Refractored.Fab.Resource.Attribute.stackFromEnd = global::TumblrLight.Resource.Attribute.stackFromEnd;
			global::Refractored.Fab.Resource.Color.fab_material_blue_500 = global::TumblrLight.Resource.Color.fab_material_blue_500;
			global::Refractored.Fab.Resource.Dimension.fab_elevation_lollipop = global::TumblrLight.Resource.Dimension.fab_elevation_lollipop;
			global::Refractored.Fab.Resource.Dimension.fab_scroll_threshold = global::TumblrLight.Resource.Dimension.fab_scroll_threshold;
			global::Refractored.Fab.Resource.Dimension.fab_shadow_size = global::TumblrLight.Resource.Dimension.fab_shadow_size;
			global::Refractored.Fab.Resource.Dimension.fab_size_mini = global::TumblrLight.Resource.Dimension.fab_size_mini;
			global::Refractored.Fab.Resource.Dimension.fab_size_normal = global::TumblrLight.Resource.Dimension.fab_size_normal;
			global::Refractored.Fab.Resource.Dimension.item_touch_helper_max_drag_scroll_per_frame = global::TumblrLight.Resource.Dimension.item_touch_helper_max_drag_scroll_per_frame;
			global::Refractored.Fab.Resource.Dimension.item_touch_helper_swipe_escape_max_velocity = global::TumblrLight.Resource.Dimension.item_touch_helper_swipe_escape_max_velocity;
			global::Refractored.Fab.Resource.Dimension.item_touch_helper_swipe_escape_velocity = global::TumblrLight.Resource.Dimension.item_touch_helper_swipe_escape_velocity;
			global::Refractored.Fab.Resource.Drawable.fab_shadow = global::TumblrLight.Resource.Drawable.fab_shadow;
			global::Refractored.Fab.Resource.Drawable.fab_shadow_mini = global::TumblrLight.Resource.Drawable.fab_shadow_mini;
			global::Refractored.Fab.Resource.Id.item_touch_helper_previous_elevation = global::TumblrLight.Resource.Id.item_touch_helper_previous_elevation;
			global::Refractored.Fab.Resource.Id.mini = global::TumblrLight.Resource.Id.mini;
			global::Refractored.Fab.Resource.Id.normal = global::TumblrLight.Resource.Id.normal;
			global::Refractored.Fab.Resource.Styleable.FloatingActionButton = global::TumblrLight.Resource.Styleable.FloatingActionButton;
			global::Refractored.Fab.Resource.Styleable.FloatingActionButton_fab_colorDisabled = global::TumblrLight.Resource.Styleable.FloatingActionButton_fab_colorDisabled;
			global::Refractored.Fab.Resource.Styleable.FloatingActionButton_fab_colorNormal = global::TumblrLight.Resource.Styleable.FloatingActionButton_fab_colorNormal;
			global::Refractored.Fab.Resource.Styleable.FloatingActionButton_fab_colorPressed = global::TumblrLight.Resource.Styleable.FloatingActionButton_fab_colorPressed;
			global::Refractored.Fab.Resource.Styleable.FloatingActionButton_fab_colorRipple = global::TumblrLight.Resource.Styleable.FloatingActionButton_fab_colorRipple;
			global::Refractored.Fab.Resource.Styleable.FloatingActionButton_fab_shadow = global::TumblrLight.Resource.Styleable.FloatingActionButton_fab_shadow;
			global::Refractored.Fab.Resource.Styleable.FloatingActionButton_fab_size = global::TumblrLight.Resource.Styleable.FloatingActionButton_fab_size;
			global::Refractored.Fab.Resource.Styleable.RecyclerView = global::TumblrLight.Resource.Styleable.RecyclerView;
			global::Refractored.Fab.Resource.Styleable.RecyclerView_android_descendantFocusability = global::TumblrLight.Resource.Styleable.RecyclerView_android_descendantFocusability;
			global::Refractored.Fab.Resource.Styleable.RecyclerView_android_orientation = global::TumblrLight.Resource.Styleable.RecyclerView_android_orientation;
			global::Refractored.Fab.Resource.Styleable.RecyclerView_layoutManager = global::TumblrLight.Resource.Styleable.RecyclerView_layoutManager;
			global::Refractored.Fab.Resource.Styleable.RecyclerView_reverseLayout = global::TumblrLight.Resource.Styleable.RecyclerView_reverseLayout;
			global::Refractored.Fab.Resource.Styleable.RecyclerView_spanCount = global::TumblrLight.Resource.Styleable.RecyclerView_spanCount;
			global::Refractored.Fab.Resource.Styleable.RecyclerView_stackFromEnd = global::TumblrLight.Resource.Styleable.RecyclerView_stackFromEnd;
		}
		
		public partial class Attribute
		{
			
			// aapt resource value: 0x7f010000
			public const int adSize = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int adSizes = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int adUnitId = 2130771970;
			
			// aapt resource value: 0x7f010017
			public const int fab_colorDisabled = 2130771991;
			
			// aapt resource value: 0x7f010016
			public const int fab_colorNormal = 2130771990;
			
			// aapt resource value: 0x7f010015
			public const int fab_colorPressed = 2130771989;
			
			// aapt resource value: 0x7f010018
			public const int fab_colorRipple = 2130771992;
			
			// aapt resource value: 0x7f010019
			public const int fab_shadow = 2130771993;
			
			// aapt resource value: 0x7f01001a
			public const int fab_size = 2130771994;
			
			// aapt resource value: 0x7f010007
			public const int fastScrollEnabled = 2130771975;
			
			// aapt resource value: 0x7f01000a
			public const int fastScrollHorizontalThumbDrawable = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int fastScrollHorizontalTrackDrawable = 2130771979;
			
			// aapt resource value: 0x7f010008
			public const int fastScrollVerticalThumbDrawable = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int fastScrollVerticalTrackDrawable = 2130771977;
			
			// aapt resource value: 0x7f010013
			public const int font = 2130771987;
			
			// aapt resource value: 0x7f01000c
			public const int fontProviderAuthority = 2130771980;
			
			// aapt resource value: 0x7f01000f
			public const int fontProviderCerts = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int fontProviderFetchStrategy = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int fontProviderFetchTimeout = 2130771985;
			
			// aapt resource value: 0x7f01000d
			public const int fontProviderPackage = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int fontProviderQuery = 2130771982;
			
			// aapt resource value: 0x7f010012
			public const int fontStyle = 2130771986;
			
			// aapt resource value: 0x7f010014
			public const int fontWeight = 2130771988;
			
			// aapt resource value: 0x7f010003
			public const int layoutManager = 2130771971;
			
			// aapt resource value: 0x7f010005
			public const int reverseLayout = 2130771973;
			
			// aapt resource value: 0x7f010004
			public const int spanCount = 2130771972;
			
			// aapt resource value: 0x7f010006
			public const int stackFromEnd = 2130771974;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Boolean
		{
			// aapt resource value: 0x7f0b0000
			public const int abc_action_bar_embed_tabs = 2131427328;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f0a0007
			public const int fab_material_blue_500 = 2131361799;
			
			// aapt resource value: 0x7f0a0003
			public const int notification_action_color_filter = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int notification_icon_bg_color = 2131361796;
			
			// aapt resource value: 0x7f0a0000
			public const int notification_material_background_media_default_color = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int primary_text_default_material_dark = 2131361793;
			
			// aapt resource value: 0x7f0a0005
			public const int ripple_material_light = 2131361797;
			
			// aapt resource value: 0x7f0a0002
			public const int secondary_text_default_material_dark = 2131361794;
			
			// aapt resource value: 0x7f0a0006
			public const int secondary_text_default_material_light = 2131361798;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			
			// aapt resource value: 0x7f08000a
			public const int compat_button_inset_horizontal_material = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int compat_button_inset_vertical_material = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int compat_button_padding_horizontal_material = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int compat_button_padding_vertical_material = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int compat_control_corner_material = 2131230734;
			
			// aapt resource value: 0x7f08001e
			public const int fab_elevation_lollipop = 2131230750;
			
			// aapt resource value: 0x7f08001d
			public const int fab_scroll_threshold = 2131230749;
			
			// aapt resource value: 0x7f08001c
			public const int fab_shadow_size = 2131230748;
			
			// aapt resource value: 0x7f08001b
			public const int fab_size_mini = 2131230747;
			
			// aapt resource value: 0x7f08001a
			public const int fab_size_normal = 2131230746;
			
			// aapt resource value: 0x7f080000
			public const int fastscroll_default_thickness = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int fastscroll_margin = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int fastscroll_minimum_range = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int item_touch_helper_swipe_escape_max_velocity = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int item_touch_helper_swipe_escape_velocity = 2131230725;
			
			// aapt resource value: 0x7f08000f
			public const int notification_action_icon_size = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int notification_action_text_size = 2131230736;
			
			// aapt resource value: 0x7f080011
			public const int notification_big_circle_margin = 2131230737;
			
			// aapt resource value: 0x7f080007
			public const int notification_content_margin_start = 2131230727;
			
			// aapt resource value: 0x7f080012
			public const int notification_large_icon_height = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int notification_large_icon_width = 2131230739;
			
			// aapt resource value: 0x7f080008
			public const int notification_main_column_padding_top = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int notification_media_narrow_margin = 2131230729;
			
			// aapt resource value: 0x7f080014
			public const int notification_right_icon_size = 2131230740;
			
			// aapt resource value: 0x7f080006
			public const int notification_right_side_padding_top = 2131230726;
			
			// aapt resource value: 0x7f080015
			public const int notification_small_icon_background_padding = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int notification_small_icon_size_as_large = 2131230742;
			
			// aapt resource value: 0x7f080017
			public const int notification_subtext_size = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int notification_top_pad = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int notification_top_pad_large_text = 2131230745;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int fab_shadow = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int fab_shadow_mini = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int home_selected = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int home_unselected = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ic_tab_dashboard = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int Icon = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int notification_action_background = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int notification_bg = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int notification_bg_low = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int notification_bg_low_normal = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int notification_bg_low_pressed = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int notification_bg_normal = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int notification_bg_normal_pressed = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int notification_icon_background = 2130837517;
			
			// aapt resource value: 0x7f020011
			public const int notification_template_icon_bg = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int notification_template_icon_low_bg = 2130837522;
			
			// aapt resource value: 0x7f02000e
			public const int notification_tile_bg = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int notify_panel_notification_icon_bg = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int plus = 2130837520;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f090031
			public const int action0 = 2131296305;
			
			// aapt resource value: 0x7f09002e
			public const int action_container = 2131296302;
			
			// aapt resource value: 0x7f090035
			public const int action_divider = 2131296309;
			
			// aapt resource value: 0x7f09002f
			public const int action_image = 2131296303;
			
			// aapt resource value: 0x7f090030
			public const int action_text = 2131296304;
			
			// aapt resource value: 0x7f09003f
			public const int actions = 2131296319;
			
			// aapt resource value: 0x7f09001a
			public const int adView = 2131296282;
			
			// aapt resource value: 0x7f09000f
			public const int adViewBlogFeed = 2131296271;
			
			// aapt resource value: 0x7f090021
			public const int adViewMakePost = 2131296289;
			
			// aapt resource value: 0x7f09004b
			public const int adViewSearch = 2131296331;
			
			// aapt resource value: 0x7f090006
			public const int @async = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int blocking = 2131296263;
			
			// aapt resource value: 0x7f09000d
			public const int blogFeedLayout = 2131296269;
			
			// aapt resource value: 0x7f090056
			public const int btnAbout = 2131296342;
			
			// aapt resource value: 0x7f09001c
			public const int btnImagePostChoose = 2131296284;
			
			// aapt resource value: 0x7f09004d
			public const int btnLogout = 2131296333;
			
			// aapt resource value: 0x7f090020
			public const int btnMakeImagePost = 2131296288;
			
			// aapt resource value: 0x7f090027
			public const int btnMakeTextPost = 2131296295;
			
			// aapt resource value: 0x7f09002d
			public const int btnMakeVideoPost = 2131296301;
			
			// aapt resource value: 0x7f090044
			public const int btnReblog = 2131296324;
			
			// aapt resource value: 0x7f090047
			public const int btnSearch = 2131296327;
			
			// aapt resource value: 0x7f090029
			public const int btnVideoPostChoose = 2131296297;
			
			// aapt resource value: 0x7f090032
			public const int cancel_action = 2131296306;
			
			// aapt resource value: 0x7f09003a
			public const int chronometer = 2131296314;
			
			// aapt resource value: 0x7f090011
			public const int dashboardLayout = 2131296273;
			
			// aapt resource value: 0x7f090041
			public const int end_padder = 2131296321;
			
			// aapt resource value: 0x7f090013
			public const int fab = 2131296275;
			
			// aapt resource value: 0x7f090015
			public const int followingLayout = 2131296277;
			
			// aapt resource value: 0x7f090008
			public const int forever = 2131296264;
			
			// aapt resource value: 0x7f090045
			public const int gridLayout1 = 2131296325;
			
			// aapt resource value: 0x7f09003c
			public const int icon = 2131296316;
			
			// aapt resource value: 0x7f090040
			public const int icon_group = 2131296320;
			
			// aapt resource value: 0x7f09001d
			public const int imgImagePost = 2131296285;
			
			// aapt resource value: 0x7f09003b
			public const int info = 2131296315;
			
			// aapt resource value: 0x7f090009
			public const int italic = 2131296265;
			
			// aapt resource value: 0x7f090000
			public const int item_touch_helper_previous_elevation = 2131296256;
			
			// aapt resource value: 0x7f090017
			public const int likesLayout = 2131296279;
			
			// aapt resource value: 0x7f090001
			public const int line1 = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int line3 = 2131296258;
			
			// aapt resource value: 0x7f090022
			public const int linearLayout1 = 2131296290;
			
			// aapt resource value: 0x7f090010
			public const int mainLayout = 2131296272;
			
			// aapt resource value: 0x7f090034
			public const int media_actions = 2131296308;
			
			// aapt resource value: 0x7f09000b
			public const int mini = 2131296267;
			
			// aapt resource value: 0x7f09000a
			public const int normal = 2131296266;
			
			// aapt resource value: 0x7f09003e
			public const int notification_background = 2131296318;
			
			// aapt resource value: 0x7f090037
			public const int notification_main_column = 2131296311;
			
			// aapt resource value: 0x7f090036
			public const int notification_main_column_container = 2131296310;
			
			// aapt resource value: 0x7f090049
			public const int radio_blog = 2131296329;
			
			// aapt resource value: 0x7f090048
			public const int radio_tag = 2131296328;
			
			// aapt resource value: 0x7f09003d
			public const int right_icon = 2131296317;
			
			// aapt resource value: 0x7f090038
			public const int right_side = 2131296312;
			
			// aapt resource value: 0x7f09004c
			public const int scrollView1 = 2131296332;
			
			// aapt resource value: 0x7f090033
			public const int status_bar_latest_event_content = 2131296307;
			
			// aapt resource value: 0x7f09004f
			public const int switchAll = 2131296335;
			
			// aapt resource value: 0x7f090052
			public const int switchAudio = 2131296338;
			
			// aapt resource value: 0x7f090050
			public const int switchPicture = 2131296336;
			
			// aapt resource value: 0x7f090054
			public const int switchQuote = 2131296340;
			
			// aapt resource value: 0x7f090053
			public const int switchText = 2131296339;
			
			// aapt resource value: 0x7f090051
			public const int switchVideo = 2131296337;
			
			// aapt resource value: 0x7f090003
			public const int text = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int text2 = 2131296260;
			
			// aapt resource value: 0x7f090042
			public const int textView1 = 2131296322;
			
			// aapt resource value: 0x7f09004e
			public const int textViewSettingsDash = 2131296334;
			
			// aapt resource value: 0x7f090039
			public const int time = 2131296313;
			
			// aapt resource value: 0x7f090005
			public const int title = 2131296261;
			
			// aapt resource value: 0x7f090057
			public const int txtImageFullscreenLoading = 2131296343;
			
			// aapt resource value: 0x7f09001b
			public const int txtImagePostBlogName = 2131296283;
			
			// aapt resource value: 0x7f09001e
			public const int txtImagePostCaption = 2131296286;
			
			// aapt resource value: 0x7f09001f
			public const int txtImagePostTags = 2131296287;
			
			// aapt resource value: 0x7f090043
			public const int txtReblogComment = 2131296323;
			
			// aapt resource value: 0x7f090046
			public const int txtSearch = 2131296326;
			
			// aapt resource value: 0x7f090055
			public const int txtSettingsBlogName = 2131296341;
			
			// aapt resource value: 0x7f090025
			public const int txtTextPost = 2131296293;
			
			// aapt resource value: 0x7f090023
			public const int txtTextPostBlogName = 2131296291;
			
			// aapt resource value: 0x7f090026
			public const int txtTextPostTags = 2131296294;
			
			// aapt resource value: 0x7f090024
			public const int txtTextPostTitle = 2131296292;
			
			// aapt resource value: 0x7f090028
			public const int txtVideoPostBlogName = 2131296296;
			
			// aapt resource value: 0x7f09002b
			public const int txtVideoPostCaption = 2131296299;
			
			// aapt resource value: 0x7f09002c
			public const int txtVideoPostTags = 2131296300;
			
			// aapt resource value: 0x7f090014
			public const int videoViewDisplay = 2131296276;
			
			// aapt resource value: 0x7f09002a
			public const int videoViewVideoPost = 2131296298;
			
			// aapt resource value: 0x7f09000c
			public const int webViewAbout = 2131296268;
			
			// aapt resource value: 0x7f09000e
			public const int webViewBlogFeed = 2131296270;
			
			// aapt resource value: 0x7f090012
			public const int webViewDashboard = 2131296274;
			
			// aapt resource value: 0x7f090016
			public const int webViewFollowing = 2131296278;
			
			// aapt resource value: 0x7f090018
			public const int webViewLikes = 2131296280;
			
			// aapt resource value: 0x7f090019
			public const int webViewLogin = 2131296281;
			
			// aapt resource value: 0x7f09004a
			public const int webViewSearch = 2131296330;
			
			// aapt resource value: 0x7f090058
			public const int webViewShowImage = 2131296344;
			
			// aapt resource value: 0x7f090059
			public const int VideoView = 2131296345;
			
			// aapt resource value: 0x7f09005a
			public const int radioBlog = 2131296346;
			
			// aapt resource value: 0x7f09005b
			public const int radioTag = 2131296347;
			
			// aapt resource value: 0x7f09005c
			public const int searchAdView = 2131296348;
			
			// aapt resource value: 0x7f09005d
			public const int slayout = 2131296349;
			
			// aapt resource value: 0x7f09005e
			public const int swipeLayout = 2131296350;
			
			// aapt resource value: 0x7f09005f
			public const int swipe_container1 = 2131296351;
			
			// aapt resource value: 0x7f090060
			public const int txtBlogName = 2131296352;
			
			// aapt resource value: 0x7f090061
			public const int txtComment = 2131296353;
			
			// aapt resource value: 0x7f090062
			public const int txtLoading = 2131296354;
			
			// aapt resource value: 0x7f090063
			public const int webview = 2131296355;
			
			// aapt resource value: 0x7f090064
			public const int webviewDashboard = 2131296356;
			
			// aapt resource value: 0x7f090065
			public const int webviewSearch = 2131296357;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			// aapt resource value: 0x7f050001
			public const int cancel_button_image_alpha = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int google_play_services_version = 2131034112;
			
			// aapt resource value: 0x7f050002
			public const int status_bar_notification_info_maxnum = 2131034114;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f040000
			public const int About = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int BlogFeed = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int Dashboard = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int DisplayVideo = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int Following = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int Likes = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int Login = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int Main = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int MakeImagePost = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int MakePostsTabs = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int MakeTextPost = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int MakeVideoPost = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int notification_action = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int notification_action_tombstone = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int notification_media_action = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int notification_media_cancel_action = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int notification_template_big_media = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int notification_template_big_media_custom = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int notification_template_big_media_narrow = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int notification_template_big_media_narrow_custom = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int notification_template_custom_big = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int notification_template_icon_group = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int notification_template_lines_media = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int notification_template_media = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int notification_template_media_custom = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int notification_template_part_chronometer = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int notification_template_part_time = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int Reblog = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int Search = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int Settings = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int ShowImageFullscreen = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int dashboardlayout = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int likesLayout = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int reblogLayout = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int searchlayout = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int settingsactivity = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int showImageLayout = 2130968612;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Mipmap
		{
			
			// aapt resource value: 0x7f030000
			public const int Icon = 2130903040;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f060008
			public const int app_name = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int banner_ad_unit_id = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int blog_feed_banner_ad_unit_id = 2131099658;
			
			// aapt resource value: 0x7f060000
			public const int common_google_play_services_unknown_issue = 2131099648;
			
			// aapt resource value: 0x7f06000c
			public const int make_post_ad_unit_id = 2131099660;
			
			// aapt resource value: 0x7f060001
			public const int s1 = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int s2 = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int s3 = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int s4 = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int s5 = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int s6 = 2131099654;
			
			// aapt resource value: 0x7f06000b
			public const int search_banner_ad_unit_id = 2131099659;
			
			// aapt resource value: 0x7f060007
			public const int status_bar_notification_info_overflow = 2131099655;
			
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
			
			// aapt resource value: 0x7f070006
			public const int TextAppearance_Compat_Notification = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int TextAppearance_Compat_Notification_Info = 2131165191;
			
			// aapt resource value: 0x7f070001
			public const int TextAppearance_Compat_Notification_Info_Media = 2131165185;
			
			// aapt resource value: 0x7f07000c
			public const int TextAppearance_Compat_Notification_Line2 = 2131165196;
			
			// aapt resource value: 0x7f070005
			public const int TextAppearance_Compat_Notification_Line2_Media = 2131165189;
			
			// aapt resource value: 0x7f070002
			public const int TextAppearance_Compat_Notification_Media = 2131165186;
			
			// aapt resource value: 0x7f070008
			public const int TextAppearance_Compat_Notification_Time = 2131165192;
			
			// aapt resource value: 0x7f070003
			public const int TextAppearance_Compat_Notification_Time_Media = 2131165187;
			
			// aapt resource value: 0x7f070009
			public const int TextAppearance_Compat_Notification_Title = 2131165193;
			
			// aapt resource value: 0x7f070004
			public const int TextAppearance_Compat_Notification_Title_Media = 2131165188;
			
			// aapt resource value: 0x7f070000
			public const int Theme_IAPTheme = 2131165184;
			
			// aapt resource value: 0x7f07000a
			public const int Widget_Compat_NotificationActionContainer = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int Widget_Compat_NotificationActionText = 2131165195;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			
			// aapt resource value: { 0x7F010000,0x7F010001,0x7F010002 }
			public static int[] AdsAttrs = new int[] {
					2130771968,
					2130771969,
					2130771970};
			
			// aapt resource value: 0
			public const int AdsAttrs_adSize = 0;
			
			// aapt resource value: 1
			public const int AdsAttrs_adSizes = 1;
			
			// aapt resource value: 2
			public const int AdsAttrs_adUnitId = 2;
			
			// aapt resource value: { 0x7F010015,0x7F010016,0x7F010017,0x7F010018,0x7F010019,0x7F01001A }
			public static int[] FloatingActionButton = new int[] {
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994};
			
			// aapt resource value: 2
			public const int FloatingActionButton_fab_colorDisabled = 2;
			
			// aapt resource value: 1
			public const int FloatingActionButton_fab_colorNormal = 1;
			
			// aapt resource value: 0
			public const int FloatingActionButton_fab_colorPressed = 0;
			
			// aapt resource value: 3
			public const int FloatingActionButton_fab_colorRipple = 3;
			
			// aapt resource value: 4
			public const int FloatingActionButton_fab_shadow = 4;
			
			// aapt resource value: 5
			public const int FloatingActionButton_fab_size = 5;
			
			// aapt resource value: { 0x7F01000C,0x7F01000D,0x7F01000E,0x7F01000F,0x7F010010,0x7F010011 }
			public static int[] FontFamily = new int[] {
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985};
			
			// aapt resource value: 0
			public const int FontFamily_fontProviderAuthority = 0;
			
			// aapt resource value: 3
			public const int FontFamily_fontProviderCerts = 3;
			
			// aapt resource value: 4
			public const int FontFamily_fontProviderFetchStrategy = 4;
			
			// aapt resource value: 5
			public const int FontFamily_fontProviderFetchTimeout = 5;
			
			// aapt resource value: 1
			public const int FontFamily_fontProviderPackage = 1;
			
			// aapt resource value: 2
			public const int FontFamily_fontProviderQuery = 2;
			
			// aapt resource value: { 0x7F010012,0x7F010013,0x7F010014 }
			public static int[] FontFamilyFont = new int[] {
					2130771986,
					2130771987,
					2130771988};
			
			// aapt resource value: 1
			public const int FontFamilyFont_font = 1;
			
			// aapt resource value: 0
			public const int FontFamilyFont_fontStyle = 0;
			
			// aapt resource value: 2
			public const int FontFamilyFont_fontWeight = 2;
			
			// aapt resource value: { 0x010100C4,0x010100F1,0x7F010003,0x7F010004,0x7F010005,0x7F010006,0x7F010007,0x7F010008,0x7F010009,0x7F01000A,0x7F01000B }
			public static int[] RecyclerView = new int[] {
					16842948,
					16842993,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979};
			
			// aapt resource value: 1
			public const int RecyclerView_android_descendantFocusability = 1;
			
			// aapt resource value: 0
			public const int RecyclerView_android_orientation = 0;
			
			// aapt resource value: 6
			public const int RecyclerView_fastScrollEnabled = 6;
			
			// aapt resource value: 9
			public const int RecyclerView_fastScrollHorizontalThumbDrawable = 9;
			
			// aapt resource value: 10
			public const int RecyclerView_fastScrollHorizontalTrackDrawable = 10;
			
			// aapt resource value: 7
			public const int RecyclerView_fastScrollVerticalThumbDrawable = 7;
			
			// aapt resource value: 8
			public const int RecyclerView_fastScrollVerticalTrackDrawable = 8;
			
			// aapt resource value: 2
			public const int RecyclerView_layoutManager = 2;
			
			// aapt resource value: 4
			public const int RecyclerView_reverseLayout = 4;
			
			// aapt resource value: 3
			public const int RecyclerView_spanCount = 3;
			
			// aapt resource value: 5
			public const int RecyclerView_stackFromEnd = 5;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
