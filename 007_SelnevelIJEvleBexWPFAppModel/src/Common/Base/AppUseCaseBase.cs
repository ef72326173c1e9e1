/*
 * Holds a use-case object and ends it through Terminate. If Terminate was never called, the
 * finalizer calls it, and the flag stops it running there a second time.
 */
using Selnevel.IJ.Setup.Core.IUseCases;
using System;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases
{
	public abstract class EvleBexUseCaseBase : ContextBoundObject
	{
		private bool isTerminated = false;

		protected EvleBexUseCaseBase(object useCase)
		{
			this.UseCase = useCase;
		}

		~EvleBexUseCaseBase()
		{
			if (!isTerminated)
			{
				this.Terminate();
			}
		}

		protected object UseCase { get; }

		public virtual void Terminate()
		{
			(this.UseCase as UseCaseBase)?.Terminate();

			isTerminated = true;
		}
	}
}
