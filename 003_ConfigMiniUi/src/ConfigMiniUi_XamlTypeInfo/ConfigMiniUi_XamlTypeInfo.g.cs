#pragma warning disable 1591

namespace ConfigMiniUi.ConfigMiniUi_XamlTypeInfo
{
    partial class XamlTypeInfoProvider
    {
        private global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember xamlMember = null;
            switch (longMemberName)
            {
            case   "Microsoft.UI.Xaml.Controls.XamlControlsResources.UseCompactResources":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.XamlControlsResources");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "UseCompactResources","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_0_XamlControlsResources_UseCompactResources;
                xamlMember.Setter = set_0_XamlControlsResources_UseCompactResources;
                break;             
            case   "WinUIEx.WindowEx.WindowContent":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "WindowContent","Object");
                xamlMember.Getter = get_1_WindowEx_WindowContent;
                xamlMember.Setter = set_1_WindowEx_WindowContent;
                break;             
            case   "WinUIEx.WindowEx.Width":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Width","Double");
                xamlMember.Getter = get_2_WindowEx_Width;
                xamlMember.Setter = set_2_WindowEx_Width;
                break;             
            case   "WinUIEx.WindowEx.Height":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Height","Double");
                xamlMember.Getter = get_3_WindowEx_Height;
                xamlMember.Setter = set_3_WindowEx_Height;
                break;             
            case   "WinUIEx.WindowEx.MinWidth":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MinWidth","Double");
                xamlMember.Getter = get_4_WindowEx_MinWidth;
                xamlMember.Setter = set_4_WindowEx_MinWidth;
                break;             
            case   "WinUIEx.WindowEx.MinHeight":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MinHeight","Double");
                xamlMember.Getter = get_5_WindowEx_MinHeight;
                xamlMember.Setter = set_5_WindowEx_MinHeight;
                break;             
            case   "WinUIEx.WindowEx.MaxWidth":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MaxWidth","Double");
                xamlMember.Getter = get_6_WindowEx_MaxWidth;
                xamlMember.Setter = set_6_WindowEx_MaxWidth;
                break;             
            case   "WinUIEx.WindowEx.MaxHeight":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MaxHeight","Double");
                xamlMember.Getter = get_7_WindowEx_MaxHeight;
                xamlMember.Setter = set_7_WindowEx_MaxHeight;
                break;             
            case   "WinUIEx.WindowEx.IsResizable":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsResizable","Boolean");
                xamlMember.Getter = get_8_WindowEx_IsResizable;
                xamlMember.Setter = set_8_WindowEx_IsResizable;
                break;             
            case   "WinUIEx.WindowEx.PersistenceId":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "PersistenceId","String");
                xamlMember.Getter = get_9_WindowEx_PersistenceId;
                xamlMember.Setter = set_9_WindowEx_PersistenceId;
                break;             
            case   "WinUIEx.WindowEx.Backdrop":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Backdrop","WinUIEx.SystemBackdrop");
                xamlMember.Getter = get_10_WindowEx_Backdrop;
                xamlMember.Setter = set_10_WindowEx_Backdrop;
                break;             
            case   "WinUIEx.WindowEx.AppWindow":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "AppWindow","Microsoft.UI.Windowing.AppWindow");
                xamlMember.Getter = get_11_WindowEx_AppWindow;
                xamlMember.SetIsReadOnly();
                break;             
            case   "WinUIEx.WindowEx.TaskBarIcon":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "TaskBarIcon","WinUIEx.Icon");
                xamlMember.Getter = get_12_WindowEx_TaskBarIcon;
                xamlMember.Setter = set_12_WindowEx_TaskBarIcon;
                break;             
            case   "WinUIEx.WindowEx.Title":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Title","String");
                xamlMember.Getter = get_13_WindowEx_Title;
                xamlMember.Setter = set_13_WindowEx_Title;
                break;             
            case   "WinUIEx.WindowEx.IsTitleBarVisible":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsTitleBarVisible","Boolean");
                xamlMember.Getter = get_14_WindowEx_IsTitleBarVisible;
                xamlMember.Setter = set_14_WindowEx_IsTitleBarVisible;
                break;             
            case   "WinUIEx.WindowEx.IsMinimizable":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsMinimizable","Boolean");
                xamlMember.Getter = get_15_WindowEx_IsMinimizable;
                xamlMember.Setter = set_15_WindowEx_IsMinimizable;
                break;             
            case   "WinUIEx.WindowEx.IsMaximizable":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsMaximizable","Boolean");
                xamlMember.Getter = get_16_WindowEx_IsMaximizable;
                xamlMember.Setter = set_16_WindowEx_IsMaximizable;
                break;             
            case   "WinUIEx.WindowEx.WindowState":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "WindowState","WinUIEx.WindowState");
                xamlMember.Getter = get_17_WindowEx_WindowState;
                xamlMember.Setter = set_17_WindowEx_WindowState;
                break;             
            case   "WinUIEx.WindowEx.IsShownInSwitchers":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsShownInSwitchers","Boolean");
                xamlMember.Getter = get_18_WindowEx_IsShownInSwitchers;
                xamlMember.Setter = set_18_WindowEx_IsShownInSwitchers;
                break;             
            case   "WinUIEx.WindowEx.IsAlwaysOnTop":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsAlwaysOnTop","Boolean");
                xamlMember.Getter = get_19_WindowEx_IsAlwaysOnTop;
                xamlMember.Setter = set_19_WindowEx_IsAlwaysOnTop;
                break;             
            case   "WinUIEx.WindowEx.Presenter":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Presenter","Microsoft.UI.Windowing.AppWindowPresenter");
                xamlMember.Getter = get_20_WindowEx_Presenter;
                xamlMember.SetIsReadOnly();
                break;             
            case   "WinUIEx.WindowEx.PresenterKind":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.WindowEx");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "PresenterKind","Microsoft.UI.Windowing.AppWindowPresenterKind");
                xamlMember.Getter = get_21_WindowEx_PresenterKind;
                xamlMember.Setter = set_21_WindowEx_PresenterKind;
                break;             
            case   "WinUIEx.MicaSystemBackdrop.Kind":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.MicaSystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Kind","Microsoft.UI.Composition.SystemBackdrops.MicaKind");
                xamlMember.Getter = get_22_MicaSystemBackdrop_Kind;
                xamlMember.Setter = set_22_MicaSystemBackdrop_Kind;
                break;             
            case   "WinUIEx.MicaSystemBackdrop.IsSupported":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.MicaSystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsSupported","Boolean");
                xamlMember.Getter = get_23_MicaSystemBackdrop_IsSupported;
                xamlMember.SetIsReadOnly();
                break;             
            case   "WinUIEx.SystemBackdrop.DarkTintColor":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "DarkTintColor","Windows.UI.Color");
                xamlMember.Getter = get_24_SystemBackdrop_DarkTintColor;
                xamlMember.Setter = set_24_SystemBackdrop_DarkTintColor;
                break;             
            case   "WinUIEx.SystemBackdrop.LightTintColor":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "LightTintColor","Windows.UI.Color");
                xamlMember.Getter = get_25_SystemBackdrop_LightTintColor;
                xamlMember.Setter = set_25_SystemBackdrop_LightTintColor;
                break;             
            case   "WinUIEx.SystemBackdrop.DarkFallbackColor":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "DarkFallbackColor","Windows.UI.Color");
                xamlMember.Getter = get_26_SystemBackdrop_DarkFallbackColor;
                xamlMember.Setter = set_26_SystemBackdrop_DarkFallbackColor;
                break;             
            case   "WinUIEx.SystemBackdrop.LightFallbackColor":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "LightFallbackColor","Windows.UI.Color");
                xamlMember.Getter = get_27_SystemBackdrop_LightFallbackColor;
                xamlMember.Setter = set_27_SystemBackdrop_LightFallbackColor;
                break;             
            case   "WinUIEx.SystemBackdrop.DarkTintOpacity":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "DarkTintOpacity","Double");
                xamlMember.Getter = get_28_SystemBackdrop_DarkTintOpacity;
                xamlMember.Setter = set_28_SystemBackdrop_DarkTintOpacity;
                break;             
            case   "WinUIEx.SystemBackdrop.LightTintOpacity":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "LightTintOpacity","Double");
                xamlMember.Getter = get_29_SystemBackdrop_LightTintOpacity;
                xamlMember.Setter = set_29_SystemBackdrop_LightTintOpacity;
                break;             
            case   "WinUIEx.SystemBackdrop.DarkLuminosityOpacity":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "DarkLuminosityOpacity","Double");
                xamlMember.Getter = get_30_SystemBackdrop_DarkLuminosityOpacity;
                xamlMember.Setter = set_30_SystemBackdrop_DarkLuminosityOpacity;
                break;             
            case   "WinUIEx.SystemBackdrop.LightLuminosityOpacity":
                _ = (XamlUserType)GetXamlTypeByName("WinUIEx.SystemBackdrop");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "LightLuminosityOpacity","Double");
                xamlMember.Getter = get_31_SystemBackdrop_LightLuminosityOpacity;
                xamlMember.Setter = set_31_SystemBackdrop_LightLuminosityOpacity;
                break;             
            case   "SharedUi.Helpers.Converters.EnumToVisibilityConverter.WhenNotPrefix":
                _ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToVisibilityConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "WhenNotPrefix","String");
                xamlMember.Getter = get_32_EnumToVisibilityConverter_WhenNotPrefix;
                xamlMember.SetIsReadOnly();
                break;             
            case   "SharedUi.Helpers.Converters.EnumToVisibilityConverter.MatchValue":
                _ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToVisibilityConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MatchValue","Object");
                xamlMember.Getter = get_33_EnumToVisibilityConverter_MatchValue;
                xamlMember.SetIsReadOnly();
                break;             
            case   "SharedUi.Helpers.Converters.EnumToVisibilityConverter.NotMatchValue":
                _ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToVisibilityConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "NotMatchValue","Object");
                xamlMember.Getter = get_34_EnumToVisibilityConverter_NotMatchValue;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.Xaml.Interactivity.Interaction.Behaviors":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.Xaml.Interactivity.Interaction");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Behaviors","Microsoft.Xaml.Interactivity.BehaviorCollection");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_35_Interaction_Behaviors;
                xamlMember.Setter = set_35_Interaction_Behaviors;
                break;             
            case   "Microsoft.Xaml.Interactivity.Trigger.Actions":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.Xaml.Interactivity.Trigger");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Actions","Microsoft.Xaml.Interactivity.ActionCollection");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_36_Trigger_Actions;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.Xaml.Interactions.Core.EventTriggerBehavior.EventName":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.Xaml.Interactions.Core.EventTriggerBehavior");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "EventName","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_37_EventTriggerBehavior_EventName;
                xamlMember.Setter = set_37_EventTriggerBehavior_EventName;
                break;             
            case   "Microsoft.Xaml.Interactions.Core.EventTriggerBehavior.SourceObject":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.Xaml.Interactions.Core.EventTriggerBehavior");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SourceObject","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_38_EventTriggerBehavior_SourceObject;
                xamlMember.Setter = set_38_EventTriggerBehavior_SourceObject;
                break;             
            case   "Microsoft.Xaml.Interactivity.Behavior.AssociatedObject":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.Xaml.Interactivity.Behavior");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "AssociatedObject","Microsoft.UI.Xaml.DependencyObject");
                xamlMember.Getter = get_39_Behavior_AssociatedObject;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.Xaml.Interactions.Media.ControlStoryboardAction.Storyboard":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.Xaml.Interactions.Media.ControlStoryboardAction");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Storyboard","Microsoft.UI.Xaml.Media.Animation.Storyboard");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_40_ControlStoryboardAction_Storyboard;
                xamlMember.Setter = set_40_ControlStoryboardAction_Storyboard;
                break;             
            case   "Microsoft.Xaml.Interactions.Media.ControlStoryboardAction.ControlStoryboardOption":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.Xaml.Interactions.Media.ControlStoryboardAction");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ControlStoryboardOption","Microsoft.Xaml.Interactions.Media.ControlStoryboardOption");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_41_ControlStoryboardAction_ControlStoryboardOption;
                xamlMember.Setter = set_41_ControlStoryboardAction_ControlStoryboardOption;
                break;             
            case   "WinUI3Localizer.Uids.Uid":
                _ = (XamlUserType)GetXamlTypeByName("WinUI3Localizer.Uids");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Uid","String");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.DependencyObject");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_42_Uids_Uid;
                xamlMember.Setter = set_42_Uids_Uid;
                break;             
            case   "SharedUi.Helpers.Converters.EnumToFontWeightConverter.WhenNotPrefix":
                _ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToFontWeightConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "WhenNotPrefix","String");
                xamlMember.Getter = get_43_EnumToFontWeightConverter_WhenNotPrefix;
                xamlMember.SetIsReadOnly();
                break;             
            case   "SharedUi.Helpers.Converters.EnumToFontWeightConverter.MatchValue":
                _ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToFontWeightConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MatchValue","Object");
                xamlMember.Getter = get_44_EnumToFontWeightConverter_MatchValue;
                xamlMember.SetIsReadOnly();
                break;             
            case   "SharedUi.Helpers.Converters.EnumToFontWeightConverter.NotMatchValue":
                _ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToFontWeightConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "NotMatchValue","Object");
                xamlMember.Getter = get_45_EnumToFontWeightConverter_NotMatchValue;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.MenuBar.Items":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.MenuBar");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Items","System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.MenuBarItem>");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_46_MenuBar_Items;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.MenuBarItem.Items":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.MenuBarItem");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Items","System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_47_MenuBarItem_Items;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.MenuBarItem.Title":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.MenuBarItem");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Title","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_48_MenuBarItem_Title;
                xamlMember.Setter = set_48_MenuBarItem_Title;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.Icon":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Icon","FontAwesome6.EFontAwesomeIcon");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_49_SvgAwesome_Icon;
                xamlMember.Setter = set_49_SvgAwesome_Icon;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.PrimaryColor":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "PrimaryColor","Microsoft.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_50_SvgAwesome_PrimaryColor;
                xamlMember.Setter = set_50_SvgAwesome_PrimaryColor;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.Spin":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Spin","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_51_SvgAwesome_Spin;
                xamlMember.Setter = set_51_SvgAwesome_Spin;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.SpinDuration":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SpinDuration","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_52_SvgAwesome_SpinDuration;
                xamlMember.Setter = set_52_SvgAwesome_SpinDuration;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.Pulse":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Pulse","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_53_SvgAwesome_Pulse;
                xamlMember.Setter = set_53_SvgAwesome_Pulse;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.PulseDuration":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "PulseDuration","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_54_SvgAwesome_PulseDuration;
                xamlMember.Setter = set_54_SvgAwesome_PulseDuration;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.Rotation":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Rotation","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_55_SvgAwesome_Rotation;
                xamlMember.Setter = set_55_SvgAwesome_Rotation;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.FlipOrientation":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "FlipOrientation","FontAwesome6.EFlipOrientation");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_56_SvgAwesome_FlipOrientation;
                xamlMember.Setter = set_56_SvgAwesome_FlipOrientation;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.SecondaryColor":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SecondaryColor","Microsoft.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_57_SvgAwesome_SecondaryColor;
                xamlMember.Setter = set_57_SvgAwesome_SecondaryColor;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.PrimaryOpacity":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "PrimaryOpacity","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_58_SvgAwesome_PrimaryOpacity;
                xamlMember.Setter = set_58_SvgAwesome_PrimaryOpacity;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.SecondaryOpacity":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SecondaryOpacity","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_59_SvgAwesome_SecondaryOpacity;
                xamlMember.Setter = set_59_SvgAwesome_SecondaryOpacity;
                break;             
            case   "FontAwesome6.Svg.SvgAwesome.SwapOpacity":
                _ = (XamlUserType)GetXamlTypeByName("FontAwesome6.Svg.SvgAwesome");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SwapOpacity","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_60_SvgAwesome_SwapOpacity;
                xamlMember.Setter = set_60_SvgAwesome_SwapOpacity;
                break;             
            case   "ConfigMiniUi.Views.ConfigPreamblePage.ViewModel":
                _ = (XamlUserType)GetXamlTypeByName("ConfigMiniUi.Views.ConfigPreamblePage");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ViewModel","MiniUi.Core.ViewModels.ConfigPreambleViewModel");
                xamlMember.Getter = get_61_ConfigPreamblePage_ViewModel;
                xamlMember.SetIsReadOnly();
                break;             
            case   "ConfigMiniUi.Views.ConfigPreamblePage.InDebug":
                _ = (XamlUserType)GetXamlTypeByName("ConfigMiniUi.Views.ConfigPreamblePage");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "InDebug","Boolean");
                xamlMember.Getter = get_62_ConfigPreamblePage_InDebug;
                xamlMember.SetIsReadOnly();
                break;             
            case   "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter.TrueValue":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "TrueValue","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_63_BoolToObjectConverter_TrueValue;
                xamlMember.Setter = set_63_BoolToObjectConverter_TrueValue;
                break;             
            case   "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter.FalseValue":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "FalseValue","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_64_BoolToObjectConverter_FalseValue;
                xamlMember.Setter = set_64_BoolToObjectConverter_FalseValue;
                break;             
            case   "CommunityToolkit.WinUI.UI.TextBoxExtensions.Mask":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.TextBoxExtensions");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Mask","String");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.TextBox");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_65_TextBoxExtensions_Mask;
                xamlMember.Setter = set_65_TextBoxExtensions_Mask;
                break;             
            case   "CommunityToolkit.WinUI.UI.TextBoxExtensions.MaskPlaceholder":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.TextBoxExtensions");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MaskPlaceholder","String");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.TextBox");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_66_TextBoxExtensions_MaskPlaceholder;
                xamlMember.Setter = set_66_TextBoxExtensions_MaskPlaceholder;
                break;             
            case   "CommunityToolkit.WinUI.UI.TextBoxExtensions.CustomMask":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.TextBoxExtensions");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "CustomMask","String");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.TextBox");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_67_TextBoxExtensions_CustomMask;
                xamlMember.Setter = set_67_TextBoxExtensions_CustomMask;
                break;             
            case   "CommunityToolkit.WinUI.UI.TextBoxExtensions.Regex":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.TextBoxExtensions");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Regex","String");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.TextBox");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_68_TextBoxExtensions_Regex;
                xamlMember.Setter = set_68_TextBoxExtensions_Regex;
                break;             
            case   "CommunityToolkit.WinUI.UI.TextBoxExtensions.IsValid":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.TextBoxExtensions");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsValid","Boolean");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.TextBox");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_69_TextBoxExtensions_IsValid;
                xamlMember.Setter = set_69_TextBoxExtensions_IsValid;
                break;             
            case   "CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationMode":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.TextBoxExtensions");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ValidationMode","CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationMode");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.TextBox");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_70_TextBoxExtensions_ValidationMode;
                xamlMember.Setter = set_70_TextBoxExtensions_ValidationMode;
                break;             
            case   "CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationType":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.TextBoxExtensions");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ValidationType","CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationType");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.TextBox");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_71_TextBoxExtensions_ValidationType;
                xamlMember.Setter = set_71_TextBoxExtensions_ValidationType;
                break;             
            case   "CommunityToolkit.WinUI.UI.TextBoxExtensions.SurfaceDialOptions":
                _ = (XamlUserType)GetXamlTypeByName("CommunityToolkit.WinUI.UI.TextBoxExtensions");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SurfaceDialOptions","CommunityToolkit.WinUI.UI.SurfaceDialOptions");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.Controls.TextBox");
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_72_TextBoxExtensions_SurfaceDialOptions;
                xamlMember.Setter = set_72_TextBoxExtensions_SurfaceDialOptions;
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressRing.IsIndeterminate":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsIndeterminate","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_73_ProgressRing_IsIndeterminate;
                xamlMember.Setter = set_73_ProgressRing_IsIndeterminate;
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressRing.IsActive":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsActive","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_74_ProgressRing_IsActive;
                xamlMember.Setter = set_74_ProgressRing_IsActive;
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressRing.Maximum":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Maximum","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_75_ProgressRing_Maximum;
                xamlMember.Setter = set_75_ProgressRing_Maximum;
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressRing.Minimum":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Minimum","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_76_ProgressRing_Minimum;
                xamlMember.Setter = set_76_ProgressRing_Minimum;
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressRing.TemplateSettings":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings");
                xamlMember.Getter = get_77_ProgressRing_TemplateSettings;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressRing.Value":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Value","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_78_ProgressRing_Value;
                xamlMember.Setter = set_78_ProgressRing_Value;
                break;             
            case   "SharedUi.Helpers.Converters.EnumToOpacityZeroConverter.MatchValue":
                _ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToOpacityZeroConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MatchValue","Object");
                xamlMember.Getter = get_79_EnumToOpacityZeroConverter_MatchValue;
                xamlMember.SetIsReadOnly();
                break;             
            case   "SharedUi.Helpers.Converters.EnumToOpacityZeroConverter.NotMatchValue":
                _ = (XamlUserType)GetXamlTypeByName("SharedUi.Helpers.Converters.EnumToOpacityZeroConverter");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "NotMatchValue","Object");
                xamlMember.Getter = get_80_EnumToOpacityZeroConverter_NotMatchValue;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsIndeterminate","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_81_ProgressBar_IsIndeterminate;
                xamlMember.Setter = set_81_ProgressBar_IsIndeterminate;
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ShowError","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_82_ProgressBar_ShowError;
                xamlMember.Setter = set_82_ProgressBar_ShowError;
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ShowPaused","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_83_ProgressBar_ShowPaused;
                xamlMember.Setter = set_83_ProgressBar_ShowPaused;
                break;             
            case   "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                xamlMember.Getter = get_84_ProgressBar_TemplateSettings;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.RadioButtons.Items":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Items","System.Collections.Generic.IList`1<Object>");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_85_RadioButtons_Items;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.RadioButtons.SelectedIndex":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SelectedIndex","Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_86_RadioButtons_SelectedIndex;
                xamlMember.Setter = set_86_RadioButtons_SelectedIndex;
                break;             
            case   "Microsoft.UI.Xaml.Controls.RadioButtons.MaxColumns":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MaxColumns","Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_87_RadioButtons_MaxColumns;
                xamlMember.Setter = set_87_RadioButtons_MaxColumns;
                break;             
            case   "Microsoft.UI.Xaml.Controls.RadioButtons.Header":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Header","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_88_RadioButtons_Header;
                xamlMember.Setter = set_88_RadioButtons_Header;
                break;             
            case   "Microsoft.UI.Xaml.Controls.RadioButtons.HeaderTemplate":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "HeaderTemplate","Microsoft.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_89_RadioButtons_HeaderTemplate;
                xamlMember.Setter = set_89_RadioButtons_HeaderTemplate;
                break;             
            case   "Microsoft.UI.Xaml.Controls.RadioButtons.ItemTemplate":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ItemTemplate","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_90_RadioButtons_ItemTemplate;
                xamlMember.Setter = set_90_RadioButtons_ItemTemplate;
                break;             
            case   "Microsoft.UI.Xaml.Controls.RadioButtons.ItemsSource":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ItemsSource","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_91_RadioButtons_ItemsSource;
                xamlMember.Setter = set_91_RadioButtons_ItemsSource;
                break;             
            case   "Microsoft.UI.Xaml.Controls.RadioButtons.SelectedItem":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SelectedItem","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_92_RadioButtons_SelectedItem;
                xamlMember.Setter = set_92_RadioButtons_SelectedItem;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.Maximum":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Maximum","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_93_NumberBox_Maximum;
                xamlMember.Setter = set_93_NumberBox_Maximum;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.Minimum":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Minimum","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_94_NumberBox_Minimum;
                xamlMember.Setter = set_94_NumberBox_Minimum;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.NumberFormatter":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "NumberFormatter","Windows.Globalization.NumberFormatting.INumberFormatter2");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_95_NumberBox_NumberFormatter;
                xamlMember.Setter = set_95_NumberBox_NumberFormatter;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.Value":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Value","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_96_NumberBox_Value;
                xamlMember.Setter = set_96_NumberBox_Value;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.AcceptsExpression":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "AcceptsExpression","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_97_NumberBox_AcceptsExpression;
                xamlMember.Setter = set_97_NumberBox_AcceptsExpression;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.Description":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Description","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_98_NumberBox_Description;
                xamlMember.Setter = set_98_NumberBox_Description;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.Header":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Header","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_99_NumberBox_Header;
                xamlMember.Setter = set_99_NumberBox_Header;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.HeaderTemplate":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "HeaderTemplate","Microsoft.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_100_NumberBox_HeaderTemplate;
                xamlMember.Setter = set_100_NumberBox_HeaderTemplate;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.IsWrapEnabled":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsWrapEnabled","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_101_NumberBox_IsWrapEnabled;
                xamlMember.Setter = set_101_NumberBox_IsWrapEnabled;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.LargeChange":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "LargeChange","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_102_NumberBox_LargeChange;
                xamlMember.Setter = set_102_NumberBox_LargeChange;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.PlaceholderText":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "PlaceholderText","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_103_NumberBox_PlaceholderText;
                xamlMember.Setter = set_103_NumberBox_PlaceholderText;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.PreventKeyboardDisplayOnProgrammaticFocus":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "PreventKeyboardDisplayOnProgrammaticFocus","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_104_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus;
                xamlMember.Setter = set_104_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.SelectionFlyout":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SelectionFlyout","Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_105_NumberBox_SelectionFlyout;
                xamlMember.Setter = set_105_NumberBox_SelectionFlyout;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.SelectionHighlightColor":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SelectionHighlightColor","Microsoft.UI.Xaml.Media.SolidColorBrush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_106_NumberBox_SelectionHighlightColor;
                xamlMember.Setter = set_106_NumberBox_SelectionHighlightColor;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.SmallChange":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SmallChange","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_107_NumberBox_SmallChange;
                xamlMember.Setter = set_107_NumberBox_SmallChange;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.SpinButtonPlacementMode":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SpinButtonPlacementMode","Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_108_NumberBox_SpinButtonPlacementMode;
                xamlMember.Setter = set_108_NumberBox_SpinButtonPlacementMode;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.Text":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Text","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_109_NumberBox_Text;
                xamlMember.Setter = set_109_NumberBox_Text;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.TextReadingOrder":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "TextReadingOrder","Microsoft.UI.Xaml.TextReadingOrder");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_110_NumberBox_TextReadingOrder;
                xamlMember.Setter = set_110_NumberBox_TextReadingOrder;
                break;             
            case   "Microsoft.UI.Xaml.Controls.NumberBox.ValidationMode":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "ValidationMode","Microsoft.UI.Xaml.Controls.NumberBoxValidationMode");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_111_NumberBox_ValidationMode;
                xamlMember.Setter = set_111_NumberBox_ValidationMode;
                break;             
            case   "ConfigMiniUi.Helpers.MultiLabel.MainLabel":
                _ = (XamlUserType)GetXamlTypeByName("ConfigMiniUi.Helpers.MultiLabel");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "MainLabel","String");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.UIElement");
                xamlMember.SetIsDependencyProperty();
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_112_MultiLabel_MainLabel;
                xamlMember.Setter = set_112_MultiLabel_MainLabel;
                break;             
            case   "ConfigMiniUi.Helpers.MultiLabel.SubLabel":
                _ = (XamlUserType)GetXamlTypeByName("ConfigMiniUi.Helpers.MultiLabel");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "SubLabel","String");
                xamlMember.SetTargetTypeName("Microsoft.UI.Xaml.UIElement");
                xamlMember.SetIsDependencyProperty();
                xamlMember.SetIsAttachable();
                xamlMember.Getter = get_113_MultiLabel_SubLabel;
                xamlMember.Setter = set_113_MultiLabel_SubLabel;
                break;             
            case   "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Children","System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                xamlMember.Getter = get_114_TreeViewNode_Children;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Content","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_115_TreeViewNode_Content;
                xamlMember.Setter = set_115_TreeViewNode_Content;
                break;             
            case   "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Depth","Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_116_TreeViewNode_Depth;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "HasChildren","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_117_TreeViewNode_HasChildren;
                xamlMember.SetIsReadOnly();
                break;             
            case   "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "HasUnrealizedChildren","Boolean");
                xamlMember.Getter = get_118_TreeViewNode_HasUnrealizedChildren;
                xamlMember.Setter = set_118_TreeViewNode_HasUnrealizedChildren;
                break;             
            case   "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "IsExpanded","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_119_TreeViewNode_IsExpanded;
                xamlMember.Setter = set_119_TreeViewNode_IsExpanded;
                break;             
            case   "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                _ = (XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember = new global::ConfigMiniUi.ConfigMiniUi_XamlTypeInfo.XamlMember(this, "Parent","Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlMember.Getter = get_120_TreeViewNode_Parent;
                xamlMember.SetIsReadOnly();
                break;             
            }
            return xamlMember;
        }
    }
}
