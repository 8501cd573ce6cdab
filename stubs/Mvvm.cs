// Stand-in for DevExpress.Mvvm (not served): src/MainViewModel.cs only carries the attribute;
// nothing builds view models through DevExpress, so the attribute has no effect.
using System;

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class POCOViewModelAttribute : Attribute { }
}
