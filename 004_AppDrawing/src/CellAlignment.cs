namespace App.Drawing
{
	/// <summary>
    /// Defines a variety of flags that indicate the style of
    /// a field.
	/// </summary>
	public enum CellAlignment
	{
		/// <summary>
		/// A field flag that indicates no extra style.
		/// </summary>
		None		=0,
		/// <summary>
		/// A field flag that indicates the fields width will fill the remain width.
		/// </summary>
		Fill		= 1,
		/// <summary>
		/// A field flag that indicates the field will be center vertically.
		/// </summary>
		VCentre		= 2,
		/// <summary>
		/// A field style that indicates the field will align left.
		/// </summary>
		Left		= 4,
		/// <summary>
		/// A field style that indicates the field will align right.
		/// </summary>
		Right		= 8,
		/// <summary>
		/// A field style that indicates the field will align top.
		/// </summary>
		Top			= 16,
		/// <summary>
		/// A field style that indicates the field will align bottom.
		/// </summary>
		Bottom		= 32,
		/// <summary>
		/// A field style that indicates the field will align in the vertical center.
		/// </summary>
		Centre		= 64,
	}
}
