/*
 * Holds a use-case object and ends it through Terminate. If Terminate was never called, the
 * finalizer calls it, and the flag stops it running there a second time.
 */
using Selnevel.IJ.Setup.Core.IUseCases;
using System;

namespace Selnevel.IJ.Common.AppModel.Base
{
	public abstract class AppUseCaseBase : ContextBoundObject
	{
		private bool isTerminated = false;

		protected AppUseCaseBase(object useCase)
		{
			this.UseCase = useCase;
		}

		~AppUseCaseBase()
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
