/*
 * Links two sheets by their Guid ids, with an orientation flag.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface ISheetLink
    {
        int Id { get; }
        Guid Sheet1Id { get; }
        Guid Sheet2Id { get; }
        bool IsVertical { get; }
    }
}
