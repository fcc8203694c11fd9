#pragma warning disable 1591
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
namespace ConfigMiniUi.ConfigMiniUi_XamlTypeInfo
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2602")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class XamlTypeInfoProvider
    {
        string[] _typeNameTable;
        Type[] _typeTable;

        List<IXamlMetadataProvider> _otherProviders;

        Dictionary<string, IXamlType> _xamlTypeCacheByName;
        Dictionary<Type, IXamlType> _xamlTypeCacheByType;
        Dictionary<string, IXamlMember> _xamlMembers;

        public IXamlType GetXamlTypeByType(Type type)
        {
            IXamlType result;

            lock(_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByType.TryGetValue(type, out result))
                {
                    return result;
                }

                int typeIndex = LookupTypeIndexByType(type);
                if (typeIndex != -1)
                {
                    result = CreateXamlType(typeIndex);
                }

                XamlUserType userType = result as XamlUserType;
                if (result == null || (userType != null && userType.IsReturnTypeStub && !userType.IsLocalType))
                {
                    IXamlType resultFromOtherProvider = CheckOtherMetadataProvidersForType(type);
                    if (resultFromOtherProvider != null)
                    {
                        if (resultFromOtherProvider.IsConstructible || result == null)
                        {
                            result = resultFromOtherProvider;
                        }
                    }
                }

                if (result != null)
                {
                    _xamlTypeCacheByName.Add(result.FullName, result);
                    _xamlTypeCacheByType.Add(result.UnderlyingType, result);
                }
            }
            
            return result;
        }

        public IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            IXamlType result;
            lock(_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByName.TryGetValue(typeName, out result))
                {
                    return result;
                }

                int typeIndex = LookupTypeIndexByName(typeName);
                if (typeIndex != -1)
                {
                    result = CreateXamlType(typeIndex);
                }

                XamlUserType userType = result as XamlUserType;
                if (result == null || (userType != null && userType.IsReturnTypeStub && !userType.IsLocalType))
                {
                    IXamlType resultFromOtherProvider = CheckOtherMetadataProvidersForName(typeName);
                    if (resultFromOtherProvider != null)
                    {
                        if (resultFromOtherProvider.IsConstructible || result == null)
                        {
                            result = resultFromOtherProvider;
                        }
                    }
                }

                if (result != null)
                {
                    _xamlTypeCacheByName.Add(result.FullName, result);
                    _xamlTypeCacheByType.Add(result.UnderlyingType, result);
                }
            }
            
            return result;
        }

        public IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }

            IXamlMember result;
            lock(_xamlMembers)
            {
                if (_xamlMembers.TryGetValue(longMemberName, out result))
                {
                    return result;
                }

                result = CreateXamlMember(longMemberName);
                if (result != null)
                {
                    _xamlMembers.Add(longMemberName, result);
                }
            }

            return result;
        }



        private void InitTypeTables()
        {
            _typeNameTable = new string[94];
            _typeNameTable[0] = "Microsoft.UI.Xaml.Controls.XamlControlsResources";
            _typeNameTable[1] = "Microsoft.UI.Xaml.ResourceDictionary";
            _typeNameTable[2] = "Object";
            _typeNameTable[3] = "Boolean";
            _typeNameTable[4] = "WinUIEx.WindowEx";
            _typeNameTable[5] = "Microsoft.UI.Xaml.Window";
            _typeNameTable[6] = "Double";
            _typeNameTable[7] = "String";
            _typeNameTable[8] = "WinUIEx.SystemBackdrop";
            _typeNameTable[9] = "Microsoft.UI.Windowing.AppWindow";
            _typeNameTable[10] = "WinUIEx.Icon";
            _typeNameTable[11] = "WinUIEx.WindowState";
            _typeNameTable[12] = "System.Enum";
            _typeNameTable[13] = "System.ValueType";
            _typeNameTable[14] = "Microsoft.UI.Windowing.AppWindowPresenter";
            _typeNameTable[15] = "Microsoft.UI.Windowing.AppWindowPresenterKind";
            _typeNameTable[16] = "WinUIEx.MicaSystemBackdrop";
            _typeNameTable[17] = "Microsoft.UI.Composition.SystemBackdrops.MicaKind";
            _typeNameTable[18] = "Windows.UI.Color";
            _typeNameTable[19] = "ConfigMiniUi.ConfigMainWindow";
            _typeNameTable[20] = "SharedUi.Helpers.Converters.EnumToVisibilityConverter";
            _typeNameTable[21] = "SharedUi.Helpers.Converters.WhenNotValueConverterBase";
            _typeNameTable[22] = "Microsoft.Xaml.Interactivity.Interaction";
            _typeNameTable[23] = "Microsoft.Xaml.Interactivity.BehaviorCollection";
            _typeNameTable[24] = "Microsoft.UI.Xaml.DependencyObjectCollection";
            _typeNameTable[25] = "Microsoft.UI.Xaml.DependencyObject";
            _typeNameTable[26] = "Microsoft.Xaml.Interactions.Core.EventTriggerBehavior";
            _typeNameTable[27] = "Microsoft.Xaml.Interactivity.Trigger";
            _typeNameTable[28] = "Microsoft.Xaml.Interactivity.Behavior";
            _typeNameTable[29] = "Microsoft.Xaml.Interactivity.ActionCollection";
            _typeNameTable[30] = "Microsoft.Xaml.Interactions.Media.ControlStoryboardAction";
            _typeNameTable[31] = "Microsoft.UI.Xaml.Media.Animation.Storyboard";
            _typeNameTable[32] = "Microsoft.Xaml.Interactions.Media.ControlStoryboardOption";
            _typeNameTable[33] = "WinUI3Localizer.Uids";
            _typeNameTable[34] = "ConfigMiniUi.Views.ChannelsViewComponent";
            _typeNameTable[35] = "Microsoft.UI.Xaml.Controls.UserControl";
            _typeNameTable[36] = "SharedUi.Helpers.Converters.EnumToFontWeightConverter";
            _typeNameTable[37] = "Microsoft.UI.Xaml.Controls.MenuBar";
            _typeNameTable[38] = "Microsoft.UI.Xaml.Controls.Control";
            _typeNameTable[39] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.MenuBarItem>";
            _typeNameTable[40] = "Microsoft.UI.Xaml.Controls.MenuBarItem";
            _typeNameTable[41] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>";
            _typeNameTable[42] = "Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase";
            _typeNameTable[43] = "ConfigMiniUi.Views.ConnectDeviceViewComponent";
            _typeNameTable[44] = "ConfigMiniUi.Views.ConfigureStepViewComponent";
            _typeNameTable[45] = "ConfigMiniUi.Views.ScheduleTimeViewComponent";
            _typeNameTable[46] = "ConfigMiniUi.Views.FinishStepViewComponent";
            _typeNameTable[47] = "ConfigMiniUi.Views.DeviceDiagramViewComponent";
            _typeNameTable[48] = "ConfigMiniUi.Views.ScheduleDeviceDiagramViewComponent";
            _typeNameTable[49] = "ConfigMiniUi.Views.FinishDeviceDiagramViewComponent";
            _typeNameTable[50] = "SharedUi.Controls.FontAwesomeIcon";
            _typeNameTable[51] = "FontAwesome6.Svg.SvgAwesome";
            _typeNameTable[52] = "Microsoft.UI.Xaml.Controls.ContentControl";
            _typeNameTable[53] = "FontAwesome6.EFontAwesomeIcon";
            _typeNameTable[54] = "Microsoft.UI.Xaml.Media.Brush";
            _typeNameTable[55] = "FontAwesome6.EFlipOrientation";
            _typeNameTable[56] = "ConfigMiniUi.Views.ConfigPreamblePage";
            _typeNameTable[57] = "Microsoft.UI.Xaml.Controls.Page";
            _typeNameTable[58] = "MiniUi.Core.ViewModels.ConfigPreambleViewModel";
            _typeNameTable[59] = "CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient";
            _typeNameTable[60] = "CommunityToolkit.Mvvm.ComponentModel.ObservableObject";
            _typeNameTable[61] = "CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter";
            _typeNameTable[62] = "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter";
            _typeNameTable[63] = "CommunityToolkit.WinUI.UI.TextBoxExtensions";
            _typeNameTable[64] = "Microsoft.UI.Xaml.Controls.TextBox";
            _typeNameTable[65] = "CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationMode";
            _typeNameTable[66] = "CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationType";
            _typeNameTable[67] = "CommunityToolkit.WinUI.UI.SurfaceDialOptions";
            _typeNameTable[68] = "Microsoft.UI.Xaml.Controls.ProgressRing";
            _typeNameTable[69] = "Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings";
            _typeNameTable[70] = "Microsoft.UI.Xaml.Controls.Button";
            _typeNameTable[71] = "SharedUi.Helpers.Converters.EnumToOpacityZeroConverter";
            _typeNameTable[72] = "Microsoft.UI.Xaml.Controls.ProgressBar";
            _typeNameTable[73] = "Microsoft.UI.Xaml.Controls.Primitives.RangeBase";
            _typeNameTable[74] = "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings";
            _typeNameTable[75] = "ConfigMiniUi.Helpers.DurationNumberFormatter";
            _typeNameTable[76] = "CommunityToolkit.WinUI.UI.Converters.BoolNegationConverter";
            _typeNameTable[77] = "SharedUi.Helpers.Converters.SelectedIndexToVisibilityConverter";
            _typeNameTable[78] = "Microsoft.UI.Xaml.Controls.RadioButtons";
            _typeNameTable[79] = "System.Collections.Generic.IList`1<Object>";
            _typeNameTable[80] = "Int32";
            _typeNameTable[81] = "Microsoft.UI.Xaml.DataTemplate";
            _typeNameTable[82] = "Microsoft.UI.Xaml.Controls.NumberBox";
            _typeNameTable[83] = "Windows.Globalization.NumberFormatting.INumberFormatter2";
            _typeNameTable[84] = "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase";
            _typeNameTable[85] = "Microsoft.UI.Xaml.Media.SolidColorBrush";
            _typeNameTable[86] = "Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode";
            _typeNameTable[87] = "Microsoft.UI.Xaml.TextReadingOrder";
            _typeNameTable[88] = "Microsoft.UI.Xaml.Controls.NumberBoxValidationMode";
            _typeNameTable[89] = "ConfigMiniUi.Helpers.MultiLabel";
            _typeNameTable[90] = "Microsoft.UI.Xaml.UIElement";
            _typeNameTable[91] = "ConfigMiniUi.Views.Splash";
            _typeNameTable[92] = "Microsoft.UI.Xaml.Controls.TreeViewNode";
            _typeNameTable[93] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>";

            _typeTable = new Type[94];
            _typeTable[0] = typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources);
            _typeTable[1] = typeof(global::Microsoft.UI.Xaml.ResourceDictionary);
            _typeTable[2] = typeof(global::System.Object);
            _typeTable[3] = typeof(global::System.Boolean);
            _typeTable[4] = typeof(global::WinUIEx.WindowEx);
            _typeTable[5] = typeof(global::Microsoft.UI.Xaml.Window);
            _typeTable[6] = typeof(global::System.Double);
            _typeTable[7] = typeof(global::System.String);
            _typeTable[8] = typeof(global::WinUIEx.SystemBackdrop);
            _typeTable[9] = typeof(global::Microsoft.UI.Windowing.AppWindow);
            _typeTable[10] = typeof(global::WinUIEx.Icon);
            _typeTable[11] = typeof(global::WinUIEx.WindowState);
            _typeTable[12] = typeof(global::System.Enum);
            _typeTable[13] = typeof(global::System.ValueType);
            _typeTable[14] = typeof(global::Microsoft.UI.Windowing.AppWindowPresenter);
            _typeTable[15] = typeof(global::Microsoft.UI.Windowing.AppWindowPresenterKind);
            _typeTable[16] = typeof(global::WinUIEx.MicaSystemBackdrop);
            _typeTable[17] = typeof(global::Microsoft.UI.Composition.SystemBackdrops.MicaKind);
            _typeTable[18] = typeof(global::Windows.UI.Color);
            _typeTable[19] = typeof(global::ConfigMiniUi.ConfigMainWindow);
            _typeTable[20] = typeof(global::SharedUi.Helpers.Converters.EnumToVisibilityConverter);
            _typeTable[21] = typeof(global::SharedUi.Helpers.Converters.WhenNotValueConverterBase);
            _typeTable[22] = typeof(global::Microsoft.Xaml.Interactivity.Interaction);
            _typeTable[23] = typeof(global::Microsoft.Xaml.Interactivity.BehaviorCollection);
            _typeTable[24] = typeof(global::Microsoft.UI.Xaml.DependencyObjectCollection);
            _typeTable[25] = typeof(global::Microsoft.UI.Xaml.DependencyObject);
            _typeTable[26] = typeof(global::Microsoft.Xaml.Interactions.Core.EventTriggerBehavior);
            _typeTable[27] = typeof(global::Microsoft.Xaml.Interactivity.Trigger);
            _typeTable[28] = typeof(global::Microsoft.Xaml.Interactivity.Behavior);
            _typeTable[29] = typeof(global::Microsoft.Xaml.Interactivity.ActionCollection);
            _typeTable[30] = typeof(global::Microsoft.Xaml.Interactions.Media.ControlStoryboardAction);
            _typeTable[31] = typeof(global::Microsoft.UI.Xaml.Media.Animation.Storyboard);
            _typeTable[32] = typeof(global::Microsoft.Xaml.Interactions.Media.ControlStoryboardOption);
            _typeTable[33] = typeof(global::WinUI3Localizer.Uids);
            _typeTable[34] = typeof(global::ConfigMiniUi.Views.ChannelsViewComponent);
            _typeTable[35] = typeof(global::Microsoft.UI.Xaml.Controls.UserControl);
            _typeTable[36] = typeof(global::SharedUi.Helpers.Converters.EnumToFontWeightConverter);
            _typeTable[37] = typeof(global::Microsoft.UI.Xaml.Controls.MenuBar);
            _typeTable[38] = typeof(global::Microsoft.UI.Xaml.Controls.Control);
            _typeTable[39] = typeof(global::System.Collections.Generic.IList<Microsoft.UI.Xaml.Controls.MenuBarItem>);
            _typeTable[40] = typeof(global::Microsoft.UI.Xaml.Controls.MenuBarItem);
            _typeTable[41] = typeof(global::System.Collections.Generic.IList<Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>);
            _typeTable[42] = typeof(global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase);
            _typeTable[43] = typeof(global::ConfigMiniUi.Views.ConnectDeviceViewComponent);
            _typeTable[44] = typeof(global::ConfigMiniUi.Views.ConfigureStepViewComponent);
            _typeTable[45] = typeof(global::ConfigMiniUi.Views.ScheduleTimeViewComponent);
            _typeTable[46] = typeof(global::ConfigMiniUi.Views.FinishStepViewComponent);
            _typeTable[47] = typeof(global::ConfigMiniUi.Views.DeviceDiagramViewComponent);
            _typeTable[48] = typeof(global::ConfigMiniUi.Views.ScheduleDeviceDiagramViewComponent);
            _typeTable[49] = typeof(global::ConfigMiniUi.Views.FinishDeviceDiagramViewComponent);
            _typeTable[50] = typeof(global::SharedUi.Controls.FontAwesomeIcon);
            _typeTable[51] = typeof(global::FontAwesome6.Svg.SvgAwesome);
            _typeTable[52] = typeof(global::Microsoft.UI.Xaml.Controls.ContentControl);
            _typeTable[53] = typeof(global::FontAwesome6.EFontAwesomeIcon);
            _typeTable[54] = typeof(global::Microsoft.UI.Xaml.Media.Brush);
            _typeTable[55] = typeof(global::FontAwesome6.EFlipOrientation);
            _typeTable[56] = typeof(global::ConfigMiniUi.Views.ConfigPreamblePage);
            _typeTable[57] = typeof(global::Microsoft.UI.Xaml.Controls.Page);
            _typeTable[58] = typeof(global::MiniUi.Core.ViewModels.ConfigPreambleViewModel);
            _typeTable[59] = typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient);
            _typeTable[60] = typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableObject);
            _typeTable[61] = typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter);
            _typeTable[62] = typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter);
            _typeTable[63] = typeof(global::CommunityToolkit.WinUI.UI.TextBoxExtensions);
            _typeTable[64] = typeof(global::Microsoft.UI.Xaml.Controls.TextBox);
            _typeTable[65] = typeof(global::CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationMode);
            _typeTable[66] = typeof(global::CommunityToolkit.WinUI.UI.TextBoxExtensions.ValidationType);
            _typeTable[67] = typeof(global::CommunityToolkit.WinUI.UI.SurfaceDialOptions);
            _typeTable[68] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRing);
            _typeTable[69] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings);
            _typeTable[70] = typeof(global::Microsoft.UI.Xaml.Controls.Button);
            _typeTable[71] = typeof(global::SharedUi.Helpers.Converters.EnumToOpacityZeroConverter);
            _typeTable[72] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar);
            _typeTable[73] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.RangeBase);
            _typeTable[74] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings);
            _typeTable[75] = typeof(global::ConfigMiniUi.Helpers.DurationNumberFormatter);
            _typeTable[76] = typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolNegationConverter);
            _typeTable[77] = typeof(global::SharedUi.Helpers.Converters.SelectedIndexToVisibilityConverter);
            _typeTable[78] = typeof(global::Microsoft.UI.Xaml.Controls.RadioButtons);
            _typeTable[79] = typeof(global::System.Collections.Generic.IList<global::System.Object>);
            _typeTable[80] = typeof(global::System.Int32);
            _typeTable[81] = typeof(global::Microsoft.UI.Xaml.DataTemplate);
            _typeTable[82] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBox);
            _typeTable[83] = typeof(global::Windows.Globalization.NumberFormatting.INumberFormatter2);
            _typeTable[84] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase);
            _typeTable[85] = typeof(global::Microsoft.UI.Xaml.Media.SolidColorBrush);
            _typeTable[86] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode);
            _typeTable[87] = typeof(global::Microsoft.UI.Xaml.TextReadingOrder);
            _typeTable[88] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode);
            _typeTable[89] = typeof(global::ConfigMiniUi.Helpers.MultiLabel);
            _typeTable[90] = typeof(global::Microsoft.UI.Xaml.UIElement);
            _typeTable[91] = typeof(global::ConfigMiniUi.Views.Splash);
            _typeTable[92] = typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode);
            _typeTable[93] = typeof(global::System.Collections.Generic.IList<Microsoft.UI.Xaml.Controls.TreeViewNode>);
        }

        private int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }
            for (int i=0; i<_typeNameTable.Length; i++)
            {
                if (0 == string.CompareOrdinal(_typeNameTable[i], typeName))
                {
                    return i;
                }
            }
            return -1;
        }

        private int LookupTypeIndexByType(Type type)
        {
            if (_typeTable == null)
            {
                InitTypeTables();
            }
            for(int i=0; i<_typeTable.Length; i++)
            {
                if (type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }

        private object Activate_0_XamlControlsResources() { return new global::Microsoft.UI.Xaml.Controls.XamlControlsResources(); }

        private object Activate_4_WindowEx() { return new global::WinUIEx.WindowEx(); }

        private object Activate_16_MicaSystemBackdrop() { return new global::WinUIEx.MicaSystemBackdrop(); }

        private object Activate_19_ConfigMainWindow() { return new global::ConfigMiniUi.ConfigMainWindow(); }

        private object Activate_20_EnumToVisibilityConverter() { return new global::SharedUi.Helpers.Converters.EnumToVisibilityConverter(); }

        private object Activate_23_BehaviorCollection() { return new global::Microsoft.Xaml.Interactivity.BehaviorCollection(); }

        private object Activate_26_EventTriggerBehavior() { return new global::Microsoft.Xaml.Interactions.Core.EventTriggerBehavior(); }

        private object Activate_29_ActionCollection() { return new global::Microsoft.Xaml.Interactivity.ActionCollection(); }

        private object Activate_30_ControlStoryboardAction() { return new global::Microsoft.Xaml.Interactions.Media.ControlStoryboardAction(); }

        private object Activate_34_ChannelsViewComponent() { return new global::ConfigMiniUi.Views.ChannelsViewComponent(); }

        private object Activate_36_EnumToFontWeightConverter() { return new global::SharedUi.Helpers.Converters.EnumToFontWeightConverter(); }

        private object Activate_37_MenuBar() { return new global::Microsoft.UI.Xaml.Controls.MenuBar(); }

        private object Activate_40_MenuBarItem() { return new global::Microsoft.UI.Xaml.Controls.MenuBarItem(); }

        private object Activate_43_ConnectDeviceViewComponent() { return new global::ConfigMiniUi.Views.ConnectDeviceViewComponent(); }

        private object Activate_44_ConfigureStepViewComponent() { return new global::ConfigMiniUi.Views.ConfigureStepViewComponent(); }

        private object Activate_45_ScheduleTimeViewComponent() { return new global::ConfigMiniUi.Views.ScheduleTimeViewComponent(); }

        private object Activate_46_FinishStepViewComponent() { return new global::ConfigMiniUi.Views.FinishStepViewComponent(); }

        private object Activate_47_DeviceDiagramViewComponent() { return new global::ConfigMiniUi.Views.DeviceDiagramViewComponent(); }

        private object Activate_48_ScheduleDeviceDiagramViewComponent() { return new global::ConfigMiniUi.Views.ScheduleDeviceDiagramViewComponent(); }

        private object Activate_49_FinishDeviceDiagramViewComponent() { return new global::ConfigMiniUi.Views.FinishDeviceDiagramViewComponent(); }

        private object Activate_50_FontAwesomeIcon() { return new global::SharedUi.Controls.FontAwesomeIcon(); }

        private object Activate_51_SvgAwesome() { return new global::FontAwesome6.Svg.SvgAwesome(); }

        private object Activate_56_ConfigPreamblePage() { return new global::ConfigMiniUi.Views.ConfigPreamblePage(); }

        private object Activate_61_BoolToVisibilityConverter() { return new global::CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter(); }

        private object Activate_62_BoolToObjectConverter() { return new global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter(); }

        private object Activate_67_SurfaceDialOptions() { return new global::CommunityToolkit.WinUI.UI.SurfaceDialOptions(); }

        private object Activate_68_ProgressRing() { return new global::Microsoft.UI.Xaml.Controls.ProgressRing(); }

        private object Activate_71_EnumToOpacityZeroConverter() { return new global::SharedUi.Helpers.Converters.EnumToOpacityZeroConverter(); }

        private object Activate_72_ProgressBar() { return new global::Microsoft.UI.Xaml.Controls.ProgressBar(); }

        private object Activate_75_DurationNumberFormatter() { return new global::ConfigMiniUi.Helpers.DurationNumberFormatter(); }

        private object Activate_76_BoolNegationConverter() { return new global::CommunityToolkit.WinUI.UI.Converters.BoolNegationConverter(); }

        private object Activate_77_SelectedIndexToVisibilityConverter() { return new global::SharedUi.Helpers.Converters.SelectedIndexToVisibilityConverter(); }

        private object Activate_78_RadioButtons() { return new global::Microsoft.UI.Xaml.Controls.RadioButtons(); }

        private object Activate_82_NumberBox() { return new global::Microsoft.UI.Xaml.Controls.NumberBox(); }

        private object Activate_89_MultiLabel() { return new global::ConfigMiniUi.Helpers.MultiLabel(); }

        private object Activate_91_Splash() { return new global::ConfigMiniUi.Views.Splash(); }

        private object Activate_92_TreeViewNode() { return new global::Microsoft.UI.Xaml.Controls.TreeViewNode(); }

        private void StaticInitializer_0_XamlControlsResources() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources).TypeHandle); }

        private void StaticInitializer_4_WindowEx() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.WindowEx).TypeHandle); }

        private void StaticInitializer_8_SystemBackdrop() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.SystemBackdrop).TypeHandle); }

        private void StaticInitializer_9_AppWindow() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Windowing.AppWindow).TypeHandle); }

        private void StaticInitializer_10_Icon() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.Icon).TypeHandle); }

        private void StaticInitializer_11_WindowState() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.WindowState).TypeHandle); }

        private void StaticInitializer_12_Enum() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Enum).TypeHandle); }

        private void StaticInitializer_13_ValueType() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.ValueType).TypeHandle); }

        private void StaticInitializer_14_AppWindowPresenter() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Windowing.AppWindowPresenter).TypeHandle); }

        private void StaticInitializer_15_AppWindowPresenterKind() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Windowing.AppWindowPresenterKind).TypeHandle); }

        private void StaticInitializer_16_MicaSystemBackdrop() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.MicaSystemBackdrop).TypeHandle); }

        private void StaticInitializer_17_MicaKind() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Composition.SystemBackdrops.MicaKind).TypeHandle); }

        private void StaticInitializer_18_Color() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Windows.UI.Color).TypeHandle); }

        private void StaticInitializer_19_ConfigMainWindow() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::ConfigMiniUi.ConfigMainWindow).TypeHandle); }

        private void StaticInitializer_20_EnumToVisibilityConverter() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SharedUi.Helpers.Converters.EnumToVisibilityConverter).TypeHandle); }

        private void StaticInitializer_21_WhenNotValueConverterBase() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SharedUi.Helpers.Converters.WhenNotValueConverterBase).TypeHandle); }

        private void StaticInitializer_22_Interaction() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.Xaml.Interactivity.Interaction).TypeHandle); }

        private void StaticInitializer_23_BehaviorCollection() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.Xaml.Interactivity.BehaviorCollection).TypeHandle); }

        private void StaticInitializer_26_EventTriggerBehavior() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.Xaml.Interactions.Core.EventTriggerBehavior).TypeHandle); }

        private void StaticInitializer_27_Trigger() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.Xaml.Interactivity.Trigger).TypeHandle); }

        private void StaticInitializer_28_Behavior() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.Xaml.Interactivity.Behavior).TypeHandle); }

        private void StaticInitializer_29_ActionCollection() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.Xaml.Interactivity.ActionCollection).TypeHandle); }

        private void StaticInitializer_30_ControlStoryboardAction() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.Xaml.Interactions.Media.ControlStoryboardAction).TypeHandle); }

        private void StaticInitializer_32_ControlStoryboardOption() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.Xaml.Interactions.Media.ControlStoryboardOption).TypeHandle); }

        private void StaticInitializer_33_Uids() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUI3Localizer.Uids).TypeHandle); }

        private void StaticInitializer_34_ChannelsViewComponent() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::ConfigMiniUi.Views.ChannelsViewComponent).TypeHandle); }
    }
}
#pragma warning restore 1591
