/*
 * Contract for presenters fed raw message strings; as IDisposable, each must be disposed when
 * finished.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dorvodor.Presenter.Generic
{
    public interface IGenericPresenter : IDisposable
    {
        void ParseMessage(string message);
    }
}
