namespace BraneRix.UI.StartPageSheet.Resources
{
    /// <summary>
    /// The part's application texts (written from its callers): each its name as its text.
    /// </summary>
    internal static class @__ApplicationResources
    {
        public static string UC_BlueMarkControl_Name { get { return "UC_BlueMarkControl_Name"; } }
        public static string InfoPanelText { get { return "InfoPanelText"; } }
        public static string StartPage_Captions_Font_Family { get { return "StartPage_Captions_Font_Family"; } }
        public static string MyLabel_Name { get { return "MyLabel_Name"; } }
    }
}
