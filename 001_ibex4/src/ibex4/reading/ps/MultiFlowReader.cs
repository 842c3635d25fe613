using ibex4.collections;
using ibex4.logging;
using ibex4.creation;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.reading.ps
{
	/// <summary>
	/// MultiFlowReader caters for the situation where a certain flow-object
	/// might contain more than one flow header in its list (such as if there are
	/// embedded formatted objects inside a flow object). In this case, we need to
	/// separately read each of the flow header lists inside the flow object.
	/// </summary>
	/// <seealso cref="ParentStaticContentReader"/>
	internal class MultiFlowReader
	{
		private bool _forStaticContent;
		private FlowReader	_reader;
		private FlowRouting _parentFlowRouting;
		/// <summary>
		/// Index of the flow header currently being read; it only ever moves forward.
		/// </summary>
		private int _indexInHeaderList = 0;
		private ibex4.formattingobjects.AbstractFlowOrStaticContent _flow;
		private bool _completed = false;

		public MultiFlowReader(FlowRouting parent, bool forStaticContent)
		{
			_parentFlowRouting = parent;
			_forStaticContent = forStaticContent;
		}


		public void close()
		{
			if ( _reader != null)
			{
				_reader.close();
			}
		}

		public bool getCompleted()
		{
			return _completed;
		}

		/// <summary>
		/// will try and read at least nodesToRead onto the page
		/// all nodes will read through all flow headers and their
		/// hakmarked headers
		/// if the reader fails to read enough nodes, it will reach
		/// the end of the flow, and will therefore have _completed = true
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="nodesToRead"></param>
		/// <param name="stackbase"></param>
		/// <returns></returns>
		public int advance( RenderingContext rc, int nodesToRead, ObjectWithAttributes[] stackbase)
		{
			// The reader is built on the first call, from the header at _indexInHeaderList. Later
			// calls keep it and only update the stacks for the new page.
			if ( _reader == null)
			{
				// first time this has been called

				// nested fo:flow elements should not have been allowed by the validation process
				// but we'll just put a check in here anyway
				if ( _parentFlowRouting.flowHeaders == null) 
				{
					_completed = true;
					return 0;
				}
				if ( _parentFlowRouting.flowHeaders.size() < _indexInHeaderList)
				{
					_completed = true;
					return 0;
				}
				IntermediateFormatHeader hdr = (IntermediateFormatHeader)_parentFlowRouting.flowHeaders.getAt(_indexInHeaderList);
				if ( _forStaticContent)
				{
					_reader = new StaticContentReader( rc, hdr);
				}
				else
				{
					_reader = new FlowReader( rc, hdr);
				}
				// Stacks are set up before initialise, and the previous _flow is passed in and
				// replaced by the result.
				_reader.initialiseStacks( stackbase);
				_flow = _reader.initialise( _flow);
			}
			else
			{
				// set the size of the current stacks and parent ones
				// so they're not included within end_static_content elements
				_reader.updateStackForNewPage(stackbase);
			}


			int read = 0;

			while ( !_completed && !_reader.getHaveReadEnough(nodesToRead, read))
			{
				// For example, with nodesToRead 10 and 4 already read, the reader is asked for 6.
				int needed = nodesToRead - read;
				// The in-advance flag is on only for the duration of the reader's own advance
				// call.
				rc.setInAdvanceCall(true);
				
				int normalRead = _reader.advance( rc, needed);
				rc.setInAdvanceCall(false);
				read += normalRead;


				// If this reader supplied what was still needed, stay on the current header;
				// otherwise move on to the next one.
				if ( _reader.getHaveReadEnough(needed, normalRead))
				{
					break;
				}


				// read the next one
				_indexInHeaderList ++;
				// After the last header the whole flow is complete, and the count read so far is
				// returned.
				if ( !(_parentFlowRouting.flowHeaders.size() > _indexInHeaderList))
				{
					_completed = true;
					break;
				}
				else
				{
					IntermediateFormatHeader hdr = (IntermediateFormatHeader)_parentFlowRouting.flowHeaders.getAt(_indexInHeaderList);
					_reader = new FlowReader( rc, hdr);

					_flow = _reader.initialise( _flow);
				}
			}
			return read;
		}


		public FlowReader getReader()
		{
			return _reader;
		}

		public ibex4.formattingobjects.AbstractFlowOrStaticContent getFlow()
		{
			return _flow;
		}

		/// <summary>
		/// Zero before the first advance, because no reader exists yet.
		/// </summary>
		public int getElementStartsRead()
		{
			if ( _reader == null) return 0;

			return _reader.getElementStartsRead();
		}


		public void resetElementsStartsReadCount()
		{
			if ( _reader != null)
			{
				_reader.resetElementsStartsReadCount();
			}
		}

	}
}
