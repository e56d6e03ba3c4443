/*
 * Carries the index of a pie slice in the chart's slice list for hover and click events, with -1
 * meaning no slice.
 */
using System;

namespace Charts
{
  public class SliceEventArgs : EventArgs
  {
    private int _sliceIndex;

    public SliceEventArgs()
    {
      _sliceIndex = -1;
    }

    public SliceEventArgs(int sliceIndex)
    {
      _sliceIndex = sliceIndex;
    }

    public int SliceIndex
    {
      get { return _sliceIndex; }
      set { _sliceIndex = value; }
    }
  }
}
