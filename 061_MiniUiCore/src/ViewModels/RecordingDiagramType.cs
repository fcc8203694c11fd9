/*
 * Three recording diagram types, with PSG as the enum's default value.
 */
namespace MiniUi.Core.ViewModels;

public enum RecordingDiagramType
{
    PSG,
    PG,
    SAS
}
