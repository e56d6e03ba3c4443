/*
 * Holds one pie slice: its label and raw value from LoadSlices, the Fraction of the total and text
 * widths set by SetSliceColors, and the wedge path and MidAngle rebuilt by ComputeSlices on each
 * paint.
 */
using System.Drawing.Drawing2D;

namespace Charts
{
  public class PieSlice
  {
    private string _text;
    private double _value;
    private GraphicsPath _path;
    private float _width;
    private float _barWidth;
    private float _fraction;
    private float _angle;

    public PieSlice()
    {
    }

    public PieSlice(string text, double value)
    {
      this._text = text;
      this._value = value;
    }

    public string Label
    {
      get { return _text; }
      set { _text = value; }
    }

    public double Value
    {
      get { return _value; }
      set { _value = value; }
    }

    public float Fraction
    {
      get { return _fraction; }
      set { _fraction = value; }
    }

    internal GraphicsPath Path
    {
      get { return _path; }
      set
      {
        // Replacing the path disposes the previous one, so a path taken from this property becomes
        // invalid at the next paint; the chart clones it before transforming a copy.
        if (_path != null)
          _path.Dispose();
        _path = value;
      }
    }

    public float MidAngle
    {
      get { return _angle; }
      set { _angle = value; }
    }

    public float LabelWidth
    {
      get { return _width; }
      set { _width = value; }
    }

    public float ValueWidth
    {
      get { return _barWidth; }
      set { _barWidth = value; }
    }
  }
}
