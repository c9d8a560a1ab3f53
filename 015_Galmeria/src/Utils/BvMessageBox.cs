namespace Galmeria.Utils
{
	/// <summary>
	/// The values follow the Windows message-box button codes. There is no 2, because
	/// AbortRetryIgnore is left out.
	/// </summary>
	public enum BvMessageBoxButton
	{
		/// <summary>
		/// OK
		/// </summary>
		OK = 0,

		/// <summary>
		/// OK-Cancel
		/// </summary>
		OKCancel = 1,

		/// <summary>
		/// Yes-No-Cancel
		/// </summary>
		YesNoCancel = 3,

		/// <summary>
		/// Yes-No
		/// </summary>
		YesNo = 4,
	}

	/// <summary>
	/// Several names share a value (Error, Hand and Stop are all 16, Warning and Exclamation are
	/// both 48, Information and Asterisk are both 64), so converting a value back to a name cannot
	/// tell which one was used.
	/// </summary>
	public enum BvMessageBoxImage
	{
		None = 0,

		/// <summary>
		/// Красный круг с крестом
		/// </summary>
		Error = 16,

		/// <summary>
		/// Красная рука
		/// </summary>
		Hand = 16,

		/// <summary>
		/// Красный круг
		/// </summary>
		Stop = 16,

		/// <summary>
		/// Знак вопроса в синем круге
		/// </summary>
		Question = 32,

		/// <summary>
		/// Восклицательный знак в желтом треугольнике
		/// </summary>
		Exclamation = 48,

		/// <summary>
		/// Восклицательный знак в желтом треугольнике
		/// </summary>
		Warning = 48,

		/// <summary>
		/// Восклицательный знак в белом круге
		/// </summary>
		Asterisk = 64,

		/// <summary>
		/// Восклицательный знак в белом круге
		/// </summary>
		Information = 64,
	}

	/// <summary>
	/// The values follow the standard dialog result codes, so they can be cast to and from the
	/// platform's result type.
	/// </summary>
	public enum BvDialogResult
	{
		/// <summary>
		/// Nothing is returned from the dialog box. This means that the modal dialog continues running.
		/// </summary>
		None = 0,

		/// <summary>
		/// The dialog box return value is OK (usually sent from a button labeled OK).
		/// </summary>
		OK = 1,

		/// <summary>
		/// The dialog box return value is Cancel (usually sent from a button labeled Cancel).
		/// </summary>
		Cancel = 2,

		/// <summary>
		/// The dialog box return value is Yes (usually sent from a button labeled Yes).
		/// </summary>
		Yes = 6,

		/// <summary>
		/// The dialog box return value is No (usually sent from a button labeled No).
		/// </summary>
		No = 7,
	}

	/// <summary>
	/// In the longest overload, defBtn selects the default button by the result it would return.
	/// </summary>
	public interface IBvMessageBox
	{
		BvDialogResult Show(string text);
		BvDialogResult Show(string text, string caption);
		BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons);
		BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon);
		BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon, BvDialogResult defBtn);
	}
}
