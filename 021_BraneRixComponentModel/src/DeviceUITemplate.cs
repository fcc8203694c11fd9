/*
 * Callback signature that takes a workspace, a device ID, a RecordingTemplate and a name-checking
 * function, and returns a RecordingTemplate.
 */
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
using System;

namespace BraneRix.ComponentModel
{
    public delegate RecordingTemplate DeviceUITemplate(IWorkspace workspace, string deviceID, RecordingTemplate template, Func<string, string, bool> validateName);
}
