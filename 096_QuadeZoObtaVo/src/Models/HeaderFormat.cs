namespace QuadeZo.ObtaVo.Models {
    // Standard C is 16 slot format, Trackit details used to differentiate between Standard C and Trackit.
    public enum HeaderFormat {
        Standard,
        Trackit,
        Default = Standard, Legacy = Standard,
    }
}
