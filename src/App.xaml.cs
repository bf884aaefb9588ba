namespace File_Marker
{
    public partial class App
    {
    }
}
