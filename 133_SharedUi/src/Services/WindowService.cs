/*
 * Remembers a window's position in local settings under the keys "Left" and "Top", and restores it
 * on the next start. TrackWindowPosition merges size and position events and throttles them, so
 * SavePosition writes only after one second of quiet. SetWindowToPreviousPosition reads both keys
 * back, builds a rectangle from them and the window's current size, and moves the window there
 * only if one screen fully contains it. Otherwise the window is centered.
 */
using MiniUi.Core.Contracts.Services;

using SharedUi.Contracts.Services;

using Drawing = System.Drawing;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Windows.Graphics;
using System.Reactive.Linq;
using System.Collections;
using WinUIEx;
using System.Windows.Forms;

namespace SharedUi.Services;

public class WindowService : IWindowService
{
	/// <summary>
	/// The same keys are used for saving and reading, and a position is restored only when both
	/// exist.
	/// </summary>
	private const string LeftKey = "Left";
	private const string TopKey = "Top";

	private ILocalSettingsService _localSettingsService;
	private readonly ILogger<WindowService> _logger;

	public WindowService(ILocalSettingsService localSettingsService, ILogger<WindowService> logger)
	{
		_localSettingsService = localSettingsService;
		_logger = logger;
	}

	/// <summary>
	/// Tracks the position of the window
	/// The position is only saved after 1 sec. of inactivity
	/// to avoid spamming updates to the local settings
	/// </summary>
	public void TrackWindowPosition(WindowEx window)
	{
		// Size changes are mapped to the current position, so a resize that moves the top-left
		// corner is saved too. If the sender is not a WindowEx, the default point (0,0) is used.
		Observable
			.Merge(
				Observable.FromEventPattern<WindowSizeChangedEventArgs>(window, nameof(window.SizeChanged))
					.Select(e => (e.Sender as WindowEx)?.AppWindow.Position ?? default),
				Observable.FromEventPattern<PointInt32>(window, nameof(window.PositionChanged))
					.Select(e => e.EventArgs))
			.Throttle(TimeSpan.FromSeconds(1))
			.Subscribe(PositionChanged);
	}

	/// <summary>
	/// This is async void to fit Subscribe's callback shape, and the observable does not wait for
	/// the save.
	/// </summary>
	private async void PositionChanged(PointInt32 point)
	{
		await SavePosition(point.X, point.Y);
	}

	public async Task SetWindowToPreviousPosition(WindowEx window)
	{
		var previousPosition = await GetPreviousPosition();
		
		if (previousPosition != null)
		{
			// The saved top-left corner is combined with the current size. A saved (100,50) and an
			// 800x600 window give the rectangle 100,50,800,600.
			var windowRect = new Drawing.Rectangle(previousPosition.Value.X, previousPosition.Value.Y, (int)window.Width, (int)window.Height);
			// This passes only if a single screen holds the whole rectangle, so a window spanning
			// two monitors gets centered.
			var fitsOnScreen = _WindowFitsInsideScreenBounds(windowRect, Screens);

			_logger.LogInformation("Checking if Window {windowRect} fits inside Screens {Screens}", windowRect, String.Join(',', Screens));
			
			if (fitsOnScreen)
			{
				
				_logger.LogInformation("Previous position fits, moving window to location {x}; {y}", previousPosition.Value.X, previousPosition.Value.Y);
				window.AppWindow.Move(new PointInt32(previousPosition.Value.X, previousPosition.Value.Y));
			}
			else
			{
				window.CenterOnScreen();
				_logger.LogInformation("Previous position does not fit inside screen bounds, window position will be set to center of main display");
			}
		}
		else
		{
			window.CenterOnScreen();
			_logger.LogInformation("Local settings do not contain position values or do not fits, window position will be set to center of main display");
		}
	}
	
	private async Task<PointInt32?> GetPreviousPosition()
	{
		// The && short-circuits, so Top is checked only when Left exists.
		var containsKeys = await _localSettingsService.ContainsSettingAsync(LeftKey)
		                   && await _localSettingsService.ContainsSettingAsync(TopKey);
		
		if (containsKeys)
		{
			var left = await _localSettingsService.ReadSettingAsync<int>(LeftKey);
			var top = await _localSettingsService.ReadSettingAsync<int>(TopKey);
			return new PointInt32(left, top);
		}

		return null;
	}

	private async Task SavePosition(int x, int y)
	{
		// Both values are added before one SaveSettingsAsync call writes them out.
		await _localSettingsService.AddSettingAsync(LeftKey, x);
		await _localSettingsService.AddSettingAsync(TopKey, y);
		await _localSettingsService.SaveSettingsAsync();
	}
	
	/// <summary>
	/// This is the public entry to the same check, with the screen rectangles passed in, so any
	/// list of screens can be tested.
	/// </summary>
	public static bool WindowFitsInsideScreenBounds(Drawing.Rectangle windowRect, IEnumerable<Drawing.Rectangle> screensRects)
	{
		return _WindowFitsInsideScreenBounds(windowRect, screensRects);
	}
	
	private static bool _WindowFitsInsideScreenBounds(Drawing.Rectangle windowRect, IEnumerable<Drawing.Rectangle> screensRects)
	{
		// Rectangle.Contains needs full containment, and an empty screen list yields false.
		return screensRects
			.Select(x => x.Contains(windowRect))
			.Any(x => x);
	}

	/// <summary>
	/// The screen bounds are queried again on each access.
	/// </summary>
	private static IEnumerable<Drawing.Rectangle> Screens => Screen.AllScreens.Select(screen => screen.Bounds).ToArray();
}
