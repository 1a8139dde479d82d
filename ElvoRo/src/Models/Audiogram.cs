/*
 * Audiogram model holding its measurements and four visibility toggles. Each toggle setter stores
 * the value through SetProperty and then invokes RedrawAudiogramCanvas, so a drawing surface can
 * repaint.
 */
using ElvoRo.Models.SubModels;
using ElvoRo.Utils;

namespace ElvoRo.Models;

public class Audiogram : NotifyPropertyChangedBase
{
	/// <summary>
	/// Public field set by the drawing side; while null, toggles change state without a redraw. The
	/// callback runs on every set, even an unchanged value.
	/// </summary>
	public Action RedrawAudiogramCanvas;
	public bool IsExpanded { get; set; }
	public Guid Id { get; set; }
	public DateTime MeasuredOn { get; set; }
	public List<Measurement> Measurements { get; set; }

	private bool _isLeftVisible = true;
	public bool IsLeftVisible
	{
		get => _isLeftVisible;
		set
		{
			SetProperty(ref _isLeftVisible, value);
			RedrawAudiogramCanvas?.Invoke();
		}
	}

	private bool _isRightVisible = true;
	public bool IsRightVisible
	{
		get => _isRightVisible;
		set
		{
			SetProperty(ref _isRightVisible, value);
			RedrawAudiogramCanvas?.Invoke();
		}
	}

	private bool _isLLVisible = true;
	public bool IsLLVisible
	{
		get => _isLLVisible;
		set
		{
			SetProperty(ref _isLLVisible, value);
			RedrawAudiogramCanvas?.Invoke();
		}
	}

	private bool _isKLVisible = true;
	public bool IsKLVisible
	{
		get => _isKLVisible;
		set
		{
			SetProperty(ref _isKLVisible, value);
			RedrawAudiogramCanvas?.Invoke();
		}
	}
}
