/*
 * Attached boolean flags that any element can carry, for styles and templates to react to;
 * PxProgressBar, for example, sets IsDataChanged on its text block. Every flag defaults to false,
 * and each has a static Get and Set pair that only reads or writes the value on the target object.
 */
using System.Windows;

namespace PhysXLab.Controls
{

	public class PxProperties
	{
		public static readonly DependencyProperty HasAdvancedButtonProperty;
		public static readonly DependencyProperty IsDataChangedProperty;
		public static readonly DependencyProperty IsItalicFontProperty;
		public static readonly DependencyProperty IsTriStateProperty =
			DependencyProperty.RegisterAttached("IsTriState", typeof(bool), typeof(PxProperties), new UIPropertyMetadata(false));

		public static readonly DependencyProperty IsCheckedProperty =
			DependencyProperty.RegisterAttached("IsChecked", typeof(bool), typeof(PxProperties));

		public static readonly DependencyProperty IsEmbeddedProperty =
			DependencyProperty.RegisterAttached("IsEmbedded", typeof(bool), typeof(PxProperties));

		/// <summary>
		/// Static field initializers run before this body, so all six properties are registered
		/// before any accessor can run. The three registered here use PropertyMetadata with false,
		/// while IsChecked and IsEmbedded pass no metadata and fall back to the default of bool,
		/// which is also false.
		/// </summary>
		static PxProperties()
		{
			HasAdvancedButtonProperty = DependencyProperty.RegisterAttached("HasAdvancedButton", typeof(bool), typeof(PxProperties), new PropertyMetadata(false));
			IsDataChangedProperty = DependencyProperty.RegisterAttached("IsDataChanged", typeof(bool), typeof(PxProperties), new PropertyMetadata(false));
			IsItalicFontProperty = DependencyProperty.RegisterAttached("IsItalicFont", typeof(bool), typeof(PxProperties), new PropertyMetadata(false));
		}
		/// <summary>
		/// Like the other getters, this unboxes the object's stored value, or the false default
		/// when nothing has been set. A null target throws NullReferenceException.
		/// </summary>
		public static bool GetHasAdvancedButton(DependencyObject target)
		{
			return (bool)target.GetValue(HasAdvancedButtonProperty);
		}
		public static void SetHasAdvancedButton(DependencyObject target, bool value)
		{
			target.SetValue(HasAdvancedButtonProperty, value);
		}

		public static bool GetIsDataChanged(DependencyObject target)
		{
			return (bool)target.GetValue(IsDataChangedProperty);
		}
		public static void SetIsDataChanged(DependencyObject target, bool value)
		{
			target.SetValue(IsDataChangedProperty, value);
		}

		public static bool GetIsTriState(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsTriStateProperty);
		}

		public static void SetIsTriState(DependencyObject obj, bool value)
		{
			obj.SetValue(IsTriStateProperty, value);
		}
		public static bool GetIsItalicFont(DependencyObject target)
		{
			return (bool)target.GetValue(IsItalicFontProperty);
		}
		public static void SetIsItalicFont(DependencyObject target, bool value)
		{
			target.SetValue(IsItalicFontProperty, value);
		}

		public static bool GetIsChecked(DependencyObject inObject)
		{
			return (bool)inObject.GetValue(IsCheckedProperty);
		}

		public static void SetIsChecked(DependencyObject inObject, bool value)
		{
			inObject.SetValue(IsCheckedProperty, value);
		}


		public static bool GetIsEmbedded(DependencyObject inObject)
		{
			return (bool)inObject.GetValue(IsEmbeddedProperty);
		}

		public static void SetIsEmbedded(DependencyObject inObject, bool value)
		{
			inObject.SetValue(IsEmbeddedProperty, value);
		}

	}
}
