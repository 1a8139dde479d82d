/*
 * A label drawn underlined that opens its bindable Url through the platform launcher when it is
 * tapped.
 */
using System;

namespace ElvoRo.Utils;
public class HyperlinkLabel : Label
{
	public static readonly BindableProperty UrlProperty =
		BindableProperty.Create(
			propertyName: nameof(Url),
			returnType: typeof(string),
			declaringType: typeof(HyperlinkLabel));

	public string Url
	{
		get => (string)GetValue(UrlProperty);
		set => SetValue(UrlProperty, value);
	}

	public HyperlinkLabel()
	{
		TextDecorations = TextDecorations.Underline;

		// The command reads Url at tap time, so a later change to the bound value is the one that
		// gets opened.
		GestureRecognizers.Add(new TapGestureRecognizer()
		{
			Command = new Command(async () => await Launcher.OpenAsync(Url))
		});
	}
}
