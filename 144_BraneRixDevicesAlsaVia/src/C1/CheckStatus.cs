/*
 * Progress of one check, from no activity to success or failure.
 */
using Lorvitor.CommonStrings;
using QuadeZo.QuadeZo;
using Lorvitor.SystemUI;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using System.Windows.Forms;

namespace BraneRix.Devices.AlsaVia.C1
{
   internal enum CheckStatus
   {
      /// <summary>
      /// Zero, so a default value means no activity.
      /// </summary>
      NoActivity = 0,
      InProgress,
      Success,
      Failure
   }
}
