using System.Windows;

namespace HashTrinket
{
    public partial class App : Application
    {

    }
}
