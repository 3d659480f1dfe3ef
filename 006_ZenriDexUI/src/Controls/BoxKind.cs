/*
 * Names four kinds of box: info, warning, error and success.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriDex.UI.Controls {
	public enum BoxKind {
		Info,
		Warning,
		Error,
		Success
	}
}
