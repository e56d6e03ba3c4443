/*
 * Declares a handler signature taking the sender and slice event data.
 */
namespace Charts
{
    public delegate void ChangeHandler(object sender, SliceEventArgs e);
}
