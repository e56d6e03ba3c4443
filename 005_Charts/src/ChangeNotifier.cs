/*
 * Declares a second delegate with the same sender and slice-argument signature.
 */
namespace Charts
{
    public delegate void ChangeNotifier(object sender, SliceEventArgs e);
}
