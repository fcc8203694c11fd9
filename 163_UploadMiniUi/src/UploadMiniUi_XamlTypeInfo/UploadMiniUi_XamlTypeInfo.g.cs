namespace UploadMiniUi.UploadMiniUi_XamlTypeInfo
{
    using global::Microsoft.UI.Xaml;
    using global::Microsoft.UI.Xaml.Data;
    using global::Microsoft.UI.Xaml.Input;
    using global::Microsoft.UI.Xaml.Interop;
    using global::Microsoft.UI.Xaml.Media;
    using global::Microsoft.UI.Xaml.Media.Animation;
    using global::Microsoft.UI.Xaml.Automation;
    using global::System;
    using global::System.Collections.Generic;


    internal partial class XamlTypeInfoProvider
    {
        private global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            XamlMember xamlMember = null;
            switch (longMemberName)
            {
                case "Microsoft.UI.Xaml.Controls.XamlControlsResources.UseCompactResources":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.XamlControlsResources");
                    xamlMember = new XamlMember(this, "UseCompactResources", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_0_XamlControlsResources_UseCompactResources;
                    xamlMember.Setter = set_0_XamlControlsResources_UseCompactResources;
                }
                break;
                case "WinUIEx.WindowEx.WindowContent":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "WindowContent", "Object");
                    xamlMember.Getter = get_1_WindowEx_WindowContent;
                    xamlMember.Setter = set_1_WindowEx_WindowContent;
                }
                break;
                case "WinUIEx.WindowEx.Width":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "Width", "Double");
                    xamlMember.Getter = get_2_WindowEx_Width;
                    xamlMember.Setter = set_2_WindowEx_Width;
                }
                break;
                case "WinUIEx.WindowEx.Height":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "Height", "Double");
                    xamlMember.Getter = get_3_WindowEx_Height;
                    xamlMember.Setter = set_3_WindowEx_Height;
                }
                break;
                case "WinUIEx.WindowEx.MinWidth":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "MinWidth", "Double");
                    xamlMember.Getter = get_4_WindowEx_MinWidth;
                    xamlMember.Setter = set_4_WindowEx_MinWidth;
                }
                break;
                case "WinUIEx.WindowEx.MinHeight":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "MinHeight", "Double");
                    xamlMember.Getter = get_5_WindowEx_MinHeight;
                    xamlMember.Setter = set_5_WindowEx_MinHeight;
                }
                break;
                case "WinUIEx.WindowEx.IsResizable":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "IsResizable", "Boolean");
                    xamlMember.Getter = get_6_WindowEx_IsResizable;
                    xamlMember.Setter = set_6_WindowEx_IsResizable;
                }
                break;
                case "WinUIEx.WindowEx.PersistenceId":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "PersistenceId", "String");
                    xamlMember.Getter = get_7_WindowEx_PersistenceId;
                    xamlMember.Setter = set_7_WindowEx_PersistenceId;
                }
                break;
                case "WinUIEx.WindowEx.Backdrop":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "Backdrop", "WinUIEx.SystemBackdrop");
                    xamlMember.Getter = get_8_WindowEx_Backdrop;
                    xamlMember.Setter = set_8_WindowEx_Backdrop;
                }
                break;
                case "WinUIEx.WindowEx.AppWindow":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "AppWindow", "Microsoft.UI.Windowing.AppWindow");
                    xamlMember.Getter = get_9_WindowEx_AppWindow;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "WinUIEx.WindowEx.TaskBarIcon":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "TaskBarIcon", "WinUIEx.Icon");
                    xamlMember.Getter = get_10_WindowEx_TaskBarIcon;
                    xamlMember.Setter = set_10_WindowEx_TaskBarIcon;
                }
                break;
                case "WinUIEx.WindowEx.Title":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "Title", "String");
                    xamlMember.Getter = get_11_WindowEx_Title;
                    xamlMember.Setter = set_11_WindowEx_Title;
                }
                break;
                case "WinUIEx.WindowEx.IsTitleBarVisible":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "IsTitleBarVisible", "Boolean");
                    xamlMember.Getter = get_12_WindowEx_IsTitleBarVisible;
                    xamlMember.Setter = set_12_WindowEx_IsTitleBarVisible;
                }
                break;
                case "WinUIEx.WindowEx.IsMinimizable":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "IsMinimizable", "Boolean");
                    xamlMember.Getter = get_13_WindowEx_IsMinimizable;
                    xamlMember.Setter = set_13_WindowEx_IsMinimizable;
                }
                break;
                case "WinUIEx.WindowEx.IsMaximizable":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "IsMaximizable", "Boolean");
                    xamlMember.Getter = get_14_WindowEx_IsMaximizable;
                    xamlMember.Setter = set_14_WindowEx_IsMaximizable;
                }
                break;
                case "WinUIEx.WindowEx.WindowState":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "WindowState", "WinUIEx.WindowState");
                    xamlMember.Getter = get_15_WindowEx_WindowState;
                    xamlMember.Setter = set_15_WindowEx_WindowState;
                }
                break;
                case "WinUIEx.WindowEx.IsShownInSwitchers":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "IsShownInSwitchers", "Boolean");
                    xamlMember.Getter = get_16_WindowEx_IsShownInSwitchers;
                    xamlMember.Setter = set_16_WindowEx_IsShownInSwitchers;
                }
                break;
                case "WinUIEx.WindowEx.IsAlwaysOnTop":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "IsAlwaysOnTop", "Boolean");
                    xamlMember.Getter = get_17_WindowEx_IsAlwaysOnTop;
                    xamlMember.Setter = set_17_WindowEx_IsAlwaysOnTop;
                }
                break;
                case "WinUIEx.WindowEx.Presenter":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "Presenter", "Microsoft.UI.Windowing.AppWindowPresenter");
                    xamlMember.Getter = get_18_WindowEx_Presenter;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "WinUIEx.WindowEx.PresenterKind":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "PresenterKind", "Microsoft.UI.Windowing.AppWindowPresenterKind");
                    xamlMember.Getter = get_19_WindowEx_PresenterKind;
                    xamlMember.Setter = set_19_WindowEx_PresenterKind;
                }
                break;
                case "WinUIEx.WindowEx.MaxWidth":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "MaxWidth", "Double");
                    xamlMember.Getter = get_20_WindowEx_MaxWidth;
                    xamlMember.Setter = set_20_WindowEx_MaxWidth;
                }
                break;
                case "WinUIEx.WindowEx.MaxHeight":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                    xamlMember = new XamlMember(this, "MaxHeight", "Double");
                    xamlMember.Getter = get_21_WindowEx_MaxHeight;
                    xamlMember.Setter = set_21_WindowEx_MaxHeight;
                }
                break;
                case "WinUIEx.MicaSystemBackdrop.Kind":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.MicaSystemBackdrop");
                    xamlMember = new XamlMember(this, "Kind", "Microsoft.UI.Composition.SystemBackdrops.MicaKind");
                    xamlMember.Getter = get_22_MicaSystemBackdrop_Kind;
                    xamlMember.Setter = set_22_MicaSystemBackdrop_Kind;
                }
                break;
                case "WinUIEx.MicaSystemBackdrop.IsSupported":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.MicaSystemBackdrop");
                    xamlMember = new XamlMember(this, "IsSupported", "Boolean");
                    xamlMember.Getter = get_23_MicaSystemBackdrop_IsSupported;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "WinUIEx.SystemBackdrop.DarkTintColor":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                    xamlMember = new XamlMember(this, "DarkTintColor", "Windows.UI.Color");
                    xamlMember.Getter = get_24_SystemBackdrop_DarkTintColor;
                    xamlMember.Setter = set_24_SystemBackdrop_DarkTintColor;
                }
                break;
                case "WinUIEx.SystemBackdrop.LightTintColor":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                    xamlMember = new XamlMember(this, "LightTintColor", "Windows.UI.Color");
                    xamlMember.Getter = get_25_SystemBackdrop_LightTintColor;
                    xamlMember.Setter = set_25_SystemBackdrop_LightTintColor;
                }
                break;
                case "WinUIEx.SystemBackdrop.DarkFallbackColor":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                    xamlMember = new XamlMember(this, "DarkFallbackColor", "Windows.UI.Color");
                    xamlMember.Getter = get_26_SystemBackdrop_DarkFallbackColor;
                    xamlMember.Setter = set_26_SystemBackdrop_DarkFallbackColor;
                }
                break;
                case "WinUIEx.SystemBackdrop.LightFallbackColor":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                    xamlMember = new XamlMember(this, "LightFallbackColor", "Windows.UI.Color");
                    xamlMember.Getter = get_27_SystemBackdrop_LightFallbackColor;
                    xamlMember.Setter = set_27_SystemBackdrop_LightFallbackColor;
                }
                break;
                case "WinUIEx.SystemBackdrop.DarkTintOpacity":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                    xamlMember = new XamlMember(this, "DarkTintOpacity", "Double");
                    xamlMember.Getter = get_28_SystemBackdrop_DarkTintOpacity;
                    xamlMember.Setter = set_28_SystemBackdrop_DarkTintOpacity;
                }
                break;
                case "WinUIEx.SystemBackdrop.LightTintOpacity":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                    xamlMember = new XamlMember(this, "LightTintOpacity", "Double");
                    xamlMember.Getter = get_29_SystemBackdrop_LightTintOpacity;
                    xamlMember.Setter = set_29_SystemBackdrop_LightTintOpacity;
                }
                break;
                case "WinUIEx.SystemBackdrop.DarkLuminosityOpacity":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                    xamlMember = new XamlMember(this, "DarkLuminosityOpacity", "Double");
                    xamlMember.Getter = get_30_SystemBackdrop_DarkLuminosityOpacity;
                    xamlMember.Setter = set_30_SystemBackdrop_DarkLuminosityOpacity;
                }
                break;
                case "WinUIEx.SystemBackdrop.LightLuminosityOpacity":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                    xamlMember = new XamlMember(this, "LightLuminosityOpacity", "Double");
                    xamlMember.Getter = get_31_SystemBackdrop_LightLuminosityOpacity;
                    xamlMember.Setter = set_31_SystemBackdrop_LightLuminosityOpacity;
                }
                break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new XamlMember(this, "IsIndeterminate", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_32_ProgressBar_IsIndeterminate;
                    xamlMember.Setter = set_32_ProgressBar_IsIndeterminate;
                }
                break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new XamlMember(this, "ShowError", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_33_ProgressBar_ShowError;
                    xamlMember.Setter = set_33_ProgressBar_ShowError;
                }
                break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new XamlMember(this, "ShowPaused", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_34_ProgressBar_ShowPaused;
                    xamlMember.Setter = set_34_ProgressBar_ShowPaused;
                }
                break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                    xamlMember.Getter = get_35_ProgressBar_TemplateSettings;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter.TrueValue":
                {
					_ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter");
                    xamlMember = new XamlMember(this, "TrueValue", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_36_BoolToObjectConverter_TrueValue;
                    xamlMember.Setter = set_36_BoolToObjectConverter_TrueValue;
                }
                break;
                case "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter.FalseValue":
                {
					_ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter");
                    xamlMember = new XamlMember(this, "FalseValue", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_37_BoolToObjectConverter_FalseValue;
                    xamlMember.Setter = set_37_BoolToObjectConverter_FalseValue;
                }
                break;
                case "SharedUi.Helpers.Converters.EnumToVisibilityConverter.WhenNotPrefix":
                {
					_ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToVisibilityConverter");
                    xamlMember = new XamlMember(this, "WhenNotPrefix", "String");
                    xamlMember.Getter = get_38_EnumToVisibilityConverter_WhenNotPrefix;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "SharedUi.Helpers.Converters.EnumToVisibilityConverter.MatchValue":
                {
					_ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToVisibilityConverter");
                    xamlMember = new XamlMember(this, "MatchValue", "Object");
                    xamlMember.Getter = get_39_EnumToVisibilityConverter_MatchValue;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "SharedUi.Helpers.Converters.EnumToVisibilityConverter.NotMatchValue":
                {
					_ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToVisibilityConverter");
                    xamlMember = new XamlMember(this, "NotMatchValue", "Object");
                    xamlMember.Getter = get_40_EnumToVisibilityConverter_NotMatchValue;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "Microsoft.UI.Xaml.Controls.MenuBar.Items":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.MenuBar");
                    xamlMember = new XamlMember(this, "Items", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.MenuBarItem>");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_41_MenuBar_Items;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "Microsoft.UI.Xaml.Controls.MenuBarItem.Items":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.MenuBarItem");
                    xamlMember = new XamlMember(this, "Items", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_42_MenuBarItem_Items;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "Microsoft.UI.Xaml.Controls.MenuBarItem.Title":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.MenuBarItem");
                    xamlMember = new XamlMember(this, "Title", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_43_MenuBarItem_Title;
                    xamlMember.Setter = set_43_MenuBarItem_Title;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.Icon":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "Icon", "FontAwesome6.EFontAwesomeIcon");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_44_SvgAwesome_Icon;
                    xamlMember.Setter = set_44_SvgAwesome_Icon;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.PrimaryColor":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "PrimaryColor", "Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_45_SvgAwesome_PrimaryColor;
                    xamlMember.Setter = set_45_SvgAwesome_PrimaryColor;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.Spin":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "Spin", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_46_SvgAwesome_Spin;
                    xamlMember.Setter = set_46_SvgAwesome_Spin;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.SpinDuration":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "SpinDuration", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_47_SvgAwesome_SpinDuration;
                    xamlMember.Setter = set_47_SvgAwesome_SpinDuration;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.Pulse":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "Pulse", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_48_SvgAwesome_Pulse;
                    xamlMember.Setter = set_48_SvgAwesome_Pulse;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.PulseDuration":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "PulseDuration", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_49_SvgAwesome_PulseDuration;
                    xamlMember.Setter = set_49_SvgAwesome_PulseDuration;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.Rotation":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "Rotation", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_50_SvgAwesome_Rotation;
                    xamlMember.Setter = set_50_SvgAwesome_Rotation;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.FlipOrientation":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "FlipOrientation", "FontAwesome6.EFlipOrientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_51_SvgAwesome_FlipOrientation;
                    xamlMember.Setter = set_51_SvgAwesome_FlipOrientation;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.SecondaryColor":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "SecondaryColor", "Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_52_SvgAwesome_SecondaryColor;
                    xamlMember.Setter = set_52_SvgAwesome_SecondaryColor;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.PrimaryOpacity":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "PrimaryOpacity", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_53_SvgAwesome_PrimaryOpacity;
                    xamlMember.Setter = set_53_SvgAwesome_PrimaryOpacity;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.SecondaryOpacity":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "SecondaryOpacity", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_54_SvgAwesome_SecondaryOpacity;
                    xamlMember.Setter = set_54_SvgAwesome_SecondaryOpacity;
                }
                break;
                case "FontAwesome6.Svg.SvgAwesome.SwapOpacity":
                {
					_ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                    xamlMember = new XamlMember(this, "SwapOpacity", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_55_SvgAwesome_SwapOpacity;
                    xamlMember.Setter = set_55_SvgAwesome_SwapOpacity;
                }
                break;
                case "WinUI3Localizer.Uids.Uid":
                {
					_ = (XamlUserType)GetXamlTypeByName("WinUI3Localizer.Uids");
                    xamlMember = new XamlMember(this, "Uid", "String");
                    xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                    xamlMember.SetIsAttachable();
                    xamlMember.Getter = get_56_Uids_Uid;
                    xamlMember.Setter = set_56_Uids_Uid;
                }
                break;
                case "UploadMiniUi.Views.MainPage.ViewModel":
                {
					_ = (XamlUserType)GetXamlTypeByName("UploadMiniUi.Views.MainPage");
                    xamlMember = new XamlMember(this, "ViewModel", "UploadMiniUi.ViewModels.MainViewModel");
                    xamlMember.Getter = get_57_MainPage_ViewModel;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "UploadMiniUi.Views.MainPage.InDebug":
                {
					_ = (XamlUserType)GetXamlTypeByName("UploadMiniUi.Views.MainPage");
                    xamlMember = new XamlMember(this, "InDebug", "Boolean");
                    xamlMember.Getter = get_58_MainPage_InDebug;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "Children", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                    xamlMember.Getter = get_59_TreeViewNode_Children;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "Content", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_60_TreeViewNode_Content;
                    xamlMember.Setter = set_60_TreeViewNode_Content;
                }
                break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "Depth", "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_61_TreeViewNode_Depth;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "HasChildren", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_62_TreeViewNode_HasChildren;
                    xamlMember.SetIsReadOnly();
                }
                break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "HasUnrealizedChildren", "Boolean");
                    xamlMember.Getter = get_63_TreeViewNode_HasUnrealizedChildren;
                    xamlMember.Setter = set_63_TreeViewNode_HasUnrealizedChildren;
                }
                break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "IsExpanded", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = get_64_TreeViewNode_IsExpanded;
                    xamlMember.Setter = set_64_TreeViewNode_IsExpanded;
                }
                break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                {
					_ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new XamlMember(this, "Parent", "Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember.Getter = get_65_TreeViewNode_Parent;
                    xamlMember.SetIsReadOnly();
                }
                break;

            }
            return xamlMember;
        }
        
        private Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        private Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        private Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember> _xamlMembers = new Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember>();
    }
}
