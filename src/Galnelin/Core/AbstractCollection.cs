using System.Collections;

namespace Galnelin.Core
{
	/// <summary>
	/// A collection of a document's lines, walked with an Iterator.
	/// </summary>
	public abstract class AbstractCollection
	{
		protected readonly ArrayList alElementos = new ArrayList();

		public int Count
		{
			get { return this.alElementos.Count; }
		}

		public object this[int piIndice]
		{
			get { return this.alElementos[piIndice]; }
		}

		public Iterator Iterator()
		{
			return new Iterator(this.alElementos);
		}

		internal IList Elementos
		{
			get { return this.alElementos; }
		}
	}

	/// <summary>
	/// Walks a collection's elements in order; First and Next give null past the last one.
	/// </summary>
	public class Iterator
	{
		private readonly IList ilElementos;
		private int iActual;

		public Iterator(IList pElementos)
		{
			this.ilElementos = pElementos;
		}

		public object First()
		{
			this.iActual = 0;
			return this.Actual();
		}

		public object Next()
		{
			this.iActual++;
			return this.Actual();
		}

		private object Actual()
		{
			return this.iActual < this.ilElementos.Count ? this.ilElementos[this.iActual] : null;
		}

		public Iterator(AbstractCollection pColeccion) : this(pColeccion.Elementos)
		{
		}
	}
}
