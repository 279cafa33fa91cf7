/*
 * Carries one training step's iteration number, with its training error and prediction error, as
 * event data for subscribers.
 */
using System;

namespace MELROTOR
{
	/// <summary>
	/// Summary description for MyTrainingEventArgs.
	/// </summary>
	public class MyTrainingEventArgs : EventArgs
	{
		public int Iteration;
		public double TrainError, PredictError;
		public MyTrainingEventArgs(int iIteration, double iTrainError, double iPredictError)
		{
			Iteration = iIteration; TrainError = iTrainError; PredictError = iPredictError;
		}
	}
}
