namespace System.Windows.Forms
{
    public delegate void DelegateItemResfresh(int index);
}
