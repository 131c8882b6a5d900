/*
 * Minimal AggregateException holding a read-only snapshot of inner exceptions, copied with ToList
 * at construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
namespace System
{
	public class AggregateException : Exception
	{
		public ReadOnlyCollection<Exception> InnerExceptions { get; private set; }
		public AggregateException(IEnumerable<Exception> innerExceptions)
		{
			InnerExceptions = new ReadOnlyCollection<Exception>(innerExceptions.ToList());
		}
		public AggregateException Flatten()
		{
			// Expands nested aggregates recursively, depth first, into one level: A(x, A(y, z))
			// flattens to A(x, y, z).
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
			// Appends each inner exception after a dashed separator line, following the base text.
			StringBuilder stringBuilder = new StringBuilder(base.ToString());
			foreach (Exception exception in InnerExceptions)
			{
				stringBuilder.AppendLine("\n-----------------");
				stringBuilder.AppendLine(exception.ToString());
			}
			return stringBuilder.ToString();
		}
	}
}
