using System;
using System.Collections.Generic;
using System.Linq;
namespace System
{
	public class AggregateException : Exception
	{
		public System.Collections.ObjectModel.ReadOnlyCollection<Exception> InnerExceptions { get; private set; }
		public AggregateException(System.Collections.Generic.IEnumerable<Exception> innerExceptions)
		{
			InnerExceptions = new System.Collections.ObjectModel.ReadOnlyCollection<Exception>(innerExceptions.ToList());
		}
		public AggregateException Flatten()
		{
			List<Exception> list = new List<Exception>();
			foreach (Exception exception in InnerExceptions)
			{
				AggregateException ex = exception as AggregateException;
				if (ex != null)
				{
					list.AddRange(ex.Flatten().InnerExceptions);
				}
				else
				{
					list.Add(exception);
				}
			}
			return new AggregateException(list);
		}
		public override string ToString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(base.ToString());
			foreach (Exception exception in InnerExceptions)
			{
				stringBuilder.AppendLine("\n-----------------");
				stringBuilder.AppendLine(exception.ToString());
			}
			return stringBuilder.ToString();
		}
	}
}
