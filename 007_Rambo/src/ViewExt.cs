/*
 * Gives a view its model, then the model's service container.
 */
using UnityEngine;
using Elravan.Common;

public static class ViewExt
{
    public static void Init(this IView view, IViewModel vm)
    {
        view.SetViewModel(vm, true);
        vm.ShareContainer(view);
    }
}
