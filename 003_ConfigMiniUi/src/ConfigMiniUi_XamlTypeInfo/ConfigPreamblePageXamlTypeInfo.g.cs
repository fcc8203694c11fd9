#pragma warning disable 0436 // CS0436 warning when a project defines types with the same names as these generated types.

namespace ConfigMiniUi.ConfigMiniUi_XamlTypeInfo
{
    using global::System;
    using global::System.Reflection;
    using global::System.CodeDom.Compiler;
    using global::System.Diagnostics;
    using global::Microsoft.UI.Xaml;
    using global::Microsoft.UI.Xaml.Controls;
    using global::Microsoft.UI.Xaml.Controls.Primitives;
    using global::Microsoft.UI.Xaml.Data;
    using global::Microsoft.UI.Xaml.Input;
    using global::Microsoft.UI.Xaml.Media;
    using global::Microsoft.UI.Xaml.Media.Animation;
    using global::Microsoft.UI.Xaml.Navigation;
    using global::Microsoft.UI.Xaml.Markup;
    using global::Microsoft.UI.Xaml.Resources;
    using global::Microsoft.UI.Xaml.XamlTypeInfo;
    using global::ConfigMiniUi;
    using global::ConfigMiniUi.Helpers;
    using global::ConfigMiniUi.ViewModels;
    using global::ConfigMiniUi.Views;

    internal partial class XamlTypeInfoProvider
    {

        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders == null)
                {
                    _otherProviders = 
                        new global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>()
                        {
                            new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider(),
                            new global::SharedUi.SharedUi_XamlTypeInfo.XamlMetaDataProvider()
                        }
                    ;
                }
                return _otherProviders;
            }
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType partialXamlType = null;
            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider p in OtherProviders)
            {
                xamlType = p.GetXamlType(typeName);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    partialXamlType = xamlType;
                }
            }
            return partialXamlType;
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType partialXamlType = null;
            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider p in OtherProviders)
            {
                xamlType = p.GetXamlType(type);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    partialXamlType = xamlType;
                }
            }
            return partialXamlType;
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_0_XamlControlsResources_UseCompactResources(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_0_XamlControlsResources_UseCompactResources(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_1_WindowEx_WindowContent(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).WindowContent;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_1_WindowEx_WindowContent(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).WindowContent = (global::System.Object) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_2_WindowEx_Width(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Width;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_2_WindowEx_Width(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).Width = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_3_WindowEx_Height(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Height;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_3_WindowEx_Height(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).Height = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_4_WindowEx_MinWidth(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).MinWidth;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_4_WindowEx_MinWidth(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).MinWidth = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_5_WindowEx_MinHeight(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).MinHeight;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_5_WindowEx_MinHeight(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).MinHeight = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_6_WindowEx_MaxWidth(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).MaxWidth;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_6_WindowEx_MaxWidth(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).MaxWidth = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_7_WindowEx_MaxHeight(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).MaxHeight;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_7_WindowEx_MaxHeight(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).MaxHeight = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_8_WindowEx_IsResizable(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsResizable;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_8_WindowEx_IsResizable(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsResizable = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_9_WindowEx_PersistenceId(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).PersistenceId;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_9_WindowEx_PersistenceId(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).PersistenceId = (global::System.String) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_10_WindowEx_Backdrop(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Backdrop;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_10_WindowEx_Backdrop(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).Backdrop = (global::WinUIEx.SystemBackdrop) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_11_WindowEx_AppWindow(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).AppWindow;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_12_WindowEx_TaskBarIcon(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).TaskBarIcon;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_12_WindowEx_TaskBarIcon(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).TaskBarIcon = (global::WinUIEx.Icon) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_13_WindowEx_Title(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Title;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_13_WindowEx_Title(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).Title = (global::System.String) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_14_WindowEx_IsTitleBarVisible(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsTitleBarVisible;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_14_WindowEx_IsTitleBarVisible(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsTitleBarVisible = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_15_WindowEx_IsMinimizable(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsMinimizable;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_15_WindowEx_IsMinimizable(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsMinimizable = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_16_WindowEx_IsMaximizable(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsMaximizable;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_16_WindowEx_IsMaximizable(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsMaximizable = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_17_WindowEx_WindowState(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).WindowState;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_17_WindowEx_WindowState(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).WindowState = (global::WinUIEx.WindowState) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_18_WindowEx_IsShownInSwitchers(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsShownInSwitchers;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_18_WindowEx_IsShownInSwitchers(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsShownInSwitchers = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_19_WindowEx_IsAlwaysOnTop(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).IsAlwaysOnTop;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_19_WindowEx_IsAlwaysOnTop(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).IsAlwaysOnTop = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_20_WindowEx_Presenter(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).Presenter;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_21_WindowEx_PresenterKind(object instance)
        {
            return ((global::WinUIEx.WindowEx)instance).PresenterKind;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_21_WindowEx_PresenterKind(object instance, object Value)
        {
            ((global::WinUIEx.WindowEx)instance).PresenterKind = (global::Microsoft.UI.Windowing.AppWindowPresenterKind) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_22_MicaSystemBackdrop_Kind(object instance)
        {
            return ((global::WinUIEx.MicaSystemBackdrop)instance).Kind;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_22_MicaSystemBackdrop_Kind(object instance, object Value)
        {
            ((global::WinUIEx.MicaSystemBackdrop)instance).Kind = (global::Microsoft.UI.Composition.SystemBackdrops.MicaKind) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_23_MicaSystemBackdrop_IsSupported(object instance)
        {
            return ((global::WinUIEx.MicaSystemBackdrop)instance).IsSupported;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_24_SystemBackdrop_DarkTintColor(object instance)
        {
            return ((global::WinUIEx.SystemBackdrop)instance).DarkTintColor;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_24_SystemBackdrop_DarkTintColor(object instance, object Value)
        {
            ((global::WinUIEx.SystemBackdrop)instance).DarkTintColor = (global::Windows.UI.Color) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_25_SystemBackdrop_LightTintColor(object instance)
        {
            return ((global::WinUIEx.SystemBackdrop)instance).LightTintColor;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_25_SystemBackdrop_LightTintColor(object instance, object Value)
        {
            ((global::WinUIEx.SystemBackdrop)instance).LightTintColor = (global::Windows.UI.Color) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_26_SystemBackdrop_DarkFallbackColor(object instance)
        {
            return ((global::WinUIEx.SystemBackdrop)instance).DarkFallbackColor;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_26_SystemBackdrop_DarkFallbackColor(object instance, object Value)
        {
            ((global::WinUIEx.SystemBackdrop)instance).DarkFallbackColor = (global::Windows.UI.Color) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_27_SystemBackdrop_LightFallbackColor(object instance)
        {
            return ((global::WinUIEx.SystemBackdrop)instance).LightFallbackColor;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_27_SystemBackdrop_LightFallbackColor(object instance, object Value)
        {
            ((global::WinUIEx.SystemBackdrop)instance).LightFallbackColor = (global::Windows.UI.Color) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_28_SystemBackdrop_DarkTintOpacity(object instance)
        {
            return ((global::WinUIEx.SystemBackdrop)instance).DarkTintOpacity;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_28_SystemBackdrop_DarkTintOpacity(object instance, object Value)
        {
            ((global::WinUIEx.SystemBackdrop)instance).DarkTintOpacity = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_29_SystemBackdrop_LightTintOpacity(object instance)
        {
            return ((global::WinUIEx.SystemBackdrop)instance).LightTintOpacity;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_29_SystemBackdrop_LightTintOpacity(object instance, object Value)
        {
            ((global::WinUIEx.SystemBackdrop)instance).LightTintOpacity = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_30_SystemBackdrop_DarkLuminosityOpacity(object instance)
        {
            return ((global::WinUIEx.SystemBackdrop)instance).DarkLuminosityOpacity;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_30_SystemBackdrop_DarkLuminosityOpacity(object instance, object Value)
        {
            ((global::WinUIEx.SystemBackdrop)instance).DarkLuminosityOpacity = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_31_SystemBackdrop_LightLuminosityOpacity(object instance)
        {
            return ((global::WinUIEx.SystemBackdrop)instance).LightLuminosityOpacity;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_31_SystemBackdrop_LightLuminosityOpacity(object instance, object Value)
        {
            ((global::WinUIEx.SystemBackdrop)instance).LightLuminosityOpacity = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_32_EnumToVisibilityConverter_WhenNotPrefix(object instance)
        {
            return ((global::SharedUi.Helpers.Converters.EnumToVisibilityConverter)instance).WhenNotPrefix;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_33_EnumToVisibilityConverter_MatchValue(object instance)
        {
            return ((global::SharedUi.Helpers.Converters.EnumToVisibilityConverter)instance).MatchValue;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_34_EnumToVisibilityConverter_NotMatchValue(object instance)
        {
            return ((global::SharedUi.Helpers.Converters.EnumToVisibilityConverter)instance).NotMatchValue;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_35_Interaction_Behaviors(object instance)
        {
            return global::Microsoft.Xaml.Interactivity.Interaction.GetBehaviors((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_35_Interaction_Behaviors(object instance, object Value)
        {
            global::Microsoft.Xaml.Interactivity.Interaction.SetBehaviors((global::Microsoft.UI.Xaml.DependencyObject) instance, (global::Microsoft.Xaml.Interactivity.BehaviorCollection) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_36_Trigger_Actions(object instance)
        {
            return ((global::Microsoft.Xaml.Interactivity.Trigger)instance).Actions;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_37_EventTriggerBehavior_EventName(object instance)
        {
            return ((global::Microsoft.Xaml.Interactions.Core.EventTriggerBehavior)instance).EventName;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_37_EventTriggerBehavior_EventName(object instance, object Value)
        {
            ((global::Microsoft.Xaml.Interactions.Core.EventTriggerBehavior)instance).EventName = (global::System.String) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_38_EventTriggerBehavior_SourceObject(object instance)
        {
            return ((global::Microsoft.Xaml.Interactions.Core.EventTriggerBehavior)instance).SourceObject;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_38_EventTriggerBehavior_SourceObject(object instance, object Value)
        {
            ((global::Microsoft.Xaml.Interactions.Core.EventTriggerBehavior)instance).SourceObject = (global::System.Object) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_39_Behavior_AssociatedObject(object instance)
        {
            return ((global::Microsoft.Xaml.Interactivity.Behavior)instance).AssociatedObject;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_40_ControlStoryboardAction_Storyboard(object instance)
        {
            return ((global::Microsoft.Xaml.Interactions.Media.ControlStoryboardAction)instance).Storyboard;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_40_ControlStoryboardAction_Storyboard(object instance, object Value)
        {
            ((global::Microsoft.Xaml.Interactions.Media.ControlStoryboardAction)instance).Storyboard = (global::Microsoft.UI.Xaml.Media.Animation.Storyboard) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_41_ControlStoryboardAction_ControlStoryboardOption(object instance)
        {
            return ((global::Microsoft.Xaml.Interactions.Media.ControlStoryboardAction)instance).ControlStoryboardOption;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_41_ControlStoryboardAction_ControlStoryboardOption(object instance, object Value)
        {
            ((global::Microsoft.Xaml.Interactions.Media.ControlStoryboardAction)instance).ControlStoryboardOption = (global::Microsoft.Xaml.Interactions.Media.ControlStoryboardOption) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_42_Uids_Uid(object instance)
        {
            return global::WinUI3Localizer.Uids.GetUid((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_42_Uids_Uid(object instance, object Value)
        {
            global::WinUI3Localizer.Uids.SetUid((global::Microsoft.UI.Xaml.DependencyObject) instance, (global::System.String) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_43_EnumToFontWeightConverter_WhenNotPrefix(object instance)
        {
            return ((global::SharedUi.Helpers.Converters.EnumToFontWeightConverter)instance).WhenNotPrefix;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_44_EnumToFontWeightConverter_MatchValue(object instance)
        {
            return ((global::SharedUi.Helpers.Converters.EnumToFontWeightConverter)instance).MatchValue;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_45_EnumToFontWeightConverter_NotMatchValue(object instance)
        {
            return ((global::SharedUi.Helpers.Converters.EnumToFontWeightConverter)instance).NotMatchValue;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_46_MenuBar_Items(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.MenuBar)instance).Items;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_47_MenuBarItem_Items(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.MenuBarItem)instance).Items;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_48_MenuBarItem_Title(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.MenuBarItem)instance).Title;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_48_MenuBarItem_Title(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.MenuBarItem)instance).Title = (global::System.String) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_49_SvgAwesome_Icon(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).Icon;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_49_SvgAwesome_Icon(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).Icon = (global::FontAwesome6.EFontAwesomeIcon) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_50_SvgAwesome_PrimaryColor(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).PrimaryColor;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_50_SvgAwesome_PrimaryColor(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).PrimaryColor = (global::Microsoft.UI.Xaml.Media.Brush) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_51_SvgAwesome_Spin(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).Spin;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_51_SvgAwesome_Spin(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).Spin = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_52_SvgAwesome_SpinDuration(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).SpinDuration;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_52_SvgAwesome_SpinDuration(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).SpinDuration = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_53_SvgAwesome_Pulse(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).Pulse;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_53_SvgAwesome_Pulse(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).Pulse = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_54_SvgAwesome_PulseDuration(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).PulseDuration;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_54_SvgAwesome_PulseDuration(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).PulseDuration = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_55_SvgAwesome_Rotation(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).Rotation;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_55_SvgAwesome_Rotation(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).Rotation = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_56_SvgAwesome_FlipOrientation(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).FlipOrientation;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_56_SvgAwesome_FlipOrientation(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).FlipOrientation = (global::FontAwesome6.EFlipOrientation) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_57_SvgAwesome_SecondaryColor(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).SecondaryColor;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_57_SvgAwesome_SecondaryColor(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).SecondaryColor = (global::Microsoft.UI.Xaml.Media.Brush) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_58_SvgAwesome_PrimaryOpacity(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).PrimaryOpacity;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_58_SvgAwesome_PrimaryOpacity(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).PrimaryOpacity = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_59_SvgAwesome_SecondaryOpacity(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).SecondaryOpacity;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_59_SvgAwesome_SecondaryOpacity(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).SecondaryOpacity = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_60_SvgAwesome_SwapOpacity(object instance)
        {
            return ((global::FontAwesome6.Svg.SvgAwesome)instance).SwapOpacity;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_60_SvgAwesome_SwapOpacity(object instance, object Value)
        {
            ((global::FontAwesome6.Svg.SvgAwesome)instance).SwapOpacity = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_61_ConfigPreamblePage_ViewModel(object instance)
        {
            return ((global::ConfigMiniUi.Views.ConfigPreamblePage)instance).ViewModel;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_62_ConfigPreamblePage_InDebug(object instance)
        {
            return ((global::ConfigMiniUi.Views.ConfigPreamblePage)instance).InDebug;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_63_BoolToObjectConverter_TrueValue(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter)instance).TrueValue;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_63_BoolToObjectConverter_TrueValue(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter)instance).TrueValue = (global::System.Object) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_64_BoolToObjectConverter_FalseValue(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter)instance).FalseValue;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_64_BoolToObjectConverter_FalseValue(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter)instance).FalseValue = (global::System.Object) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_65_TextBoxExtensions_Mask(object instance)
        {
            return global::CommunityToolkit.WinUI.UI.TextBoxExtensions.GetMask((global::Microsoft.UI.Xaml.Controls.TextBox)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_65_TextBoxExtensions_Mask(object instance, object Value)
        {
            global::CommunityToolkit.WinUI.UI.TextBoxExtensions.SetMask((global::Microsoft.UI.Xaml.Controls.TextBox) instance, (global::System.String) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_66_TextBoxExtensions_MaskPlaceholder(object instance)
        {
            return global::CommunityToolkit.WinUI.UI.TextBoxExtensions.GetMaskPlaceholder((global::Microsoft.UI.Xaml.Controls.TextBox)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_66_TextBoxExtensions_MaskPlaceholder(object instance, object Value)
        {
            global::CommunityToolkit.WinUI.UI.TextBoxExtensions.SetMaskPlaceholder((global::Microsoft.UI.Xaml.Controls.TextBox) instance, (global::System.String) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_67_TextBoxExtensions_CustomMask(object instance)
        {
            return global::CommunityToolkit.WinUI.UI.TextBoxExtensions.GetCustomMask((global::Microsoft.UI.Xaml.Controls.TextBox)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_67_TextBoxExtensions_CustomMask(object instance, object Value)
        {
            global::CommunityToolkit.WinUI.UI.TextBoxExtensions.SetCustomMask((global::Microsoft.UI.Xaml.Controls.TextBox) instance, (global::System.String) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_68_TextBoxExtensions_Regex(object instance)
        {
            return global::CommunityToolkit.WinUI.UI.TextBoxExtensions.GetRegex((global::Microsoft.UI.Xaml.Controls.TextBox)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_68_TextBoxExtensions_Regex(object instance, object Value)
        {
            global::CommunityToolkit.WinUI.UI.TextBoxExtensions.SetRegex((global::Microsoft.UI.Xaml.Controls.TextBox) instance, (global::System.String) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_69_TextBoxExtensions_IsValid(object instance)
        {
            return global::CommunityToolkit.WinUI.UI.TextBoxExtensions.GetIsValid((global::Microsoft.UI.Xaml.Controls.TextBox)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_69_TextBoxExtensions_IsValid(object instance, object Value)
        {
            global::CommunityToolkit.WinUI.UI.TextBoxExtensions.SetIsValid((global::Microsoft.UI.Xaml.Controls.TextBox) instance, (global::System.Boolean) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_70_TextBoxExtensions_ValidationMode(object instance)
        {
            return global::CommunityToolkit.WinUI.UI.TextBoxExtensions.GetValidationMode((global::Microsoft.UI.Xaml.Controls.TextBox)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_70_TextBoxExtensions_ValidationMode(object instance, object Value)
        {
            global::CommunityToolkit.WinUI.UI.TextBoxExtensions.SetValidationMode((global::Microsoft.UI.Xaml.Controls.TextBox) instance, (global::CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationMode) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_71_TextBoxExtensions_ValidationType(object instance)
        {
            return global::CommunityToolkit.WinUI.UI.TextBoxExtensions.GetValidationType((global::Microsoft.UI.Xaml.Controls.TextBox)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_71_TextBoxExtensions_ValidationType(object instance, object Value)
        {
            global::CommunityToolkit.WinUI.UI.TextBoxExtensions.SetValidationType((global::Microsoft.UI.Xaml.Controls.TextBox) instance, (global::CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationType) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_72_TextBoxExtensions_SurfaceDialOptions(object instance)
        {
            return global::CommunityToolkit.WinUI.UI.TextBoxExtensions.GetSurfaceDialOptions((global::Microsoft.UI.Xaml.Controls.TextBox)instance);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_72_TextBoxExtensions_SurfaceDialOptions(object instance, object Value)
        {
            global::CommunityToolkit.WinUI.UI.TextBoxExtensions.SetSurfaceDialOptions((global::Microsoft.UI.Xaml.Controls.TextBox) instance, (global::CommunityToolkit.WinUI.UI.SurfaceDialOptions) Value);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_73_ProgressRing_IsIndeterminate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsIndeterminate;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_73_ProgressRing_IsIndeterminate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsIndeterminate = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_74_ProgressRing_IsActive(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsActive;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_74_ProgressRing_IsActive(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsActive = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_75_ProgressRing_Maximum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Maximum;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_75_ProgressRing_Maximum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Maximum = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_76_ProgressRing_Minimum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Minimum;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_76_ProgressRing_Minimum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Minimum = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_77_ProgressRing_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).TemplateSettings;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_78_ProgressRing_Value(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_78_ProgressRing_Value(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Value = (global::System.Double) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_79_EnumToOpacityZeroConverter_MatchValue(object instance)
        {
            return ((global::SharedUi.Helpers.Converters.EnumToOpacityZeroConverter)instance).MatchValue;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_80_EnumToOpacityZeroConverter_NotMatchValue(object instance)
        {
            return ((global::SharedUi.Helpers.Converters.EnumToOpacityZeroConverter)instance).NotMatchValue;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_81_ProgressBar_IsIndeterminate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).IsIndeterminate;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_81_ProgressBar_IsIndeterminate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).IsIndeterminate = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_82_ProgressBar_ShowError(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowError;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_82_ProgressBar_ShowError(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowError = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_83_ProgressBar_ShowPaused(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowPaused;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_83_ProgressBar_ShowPaused(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowPaused = (global::System.Boolean) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_84_ProgressBar_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).TemplateSettings;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_85_RadioButtons_Items(object instance)
        {
            return (global::System.Collections.Generic.IList<object>)((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).Items;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_86_RadioButtons_SelectedIndex(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).SelectedIndex;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_86_RadioButtons_SelectedIndex(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).SelectedIndex = (global::System.Int32) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_87_RadioButtons_MaxColumns(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).MaxColumns;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_87_RadioButtons_MaxColumns(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).MaxColumns = (global::System.Int32) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_88_RadioButtons_Header(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).Header;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private void set_88_RadioButtons_Header(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).Header = (global::System.Object) Value;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Generated code.")]
        private object get_89_RadioButtons_HeaderTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).HeaderTemplate;
        }
    }
}

#pragma warning restore 0436
