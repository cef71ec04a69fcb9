/*
 * Scrolls a layer of blocks along x by level distance. Awake draws one block per checkpoint with a
 * seeded generator and indexes it into bins one minimum block width wide that its extent covers.
 * Each frame the bin at the current distance and the one ahead yield the blocks in view; departing
 * blocks go back to PoolSpawner, new ones are spawned, and all are offset by the distance. The
 * context comes from SceneLayerContext.Instance at Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SceneLayerDistanceBased
/// </summary>
public class SceneLayerDistanceBased : MonoBehaviour
{
	public float m_SpeedFactor = 1f;
	
	[HideInInspector]
	public List<DistanceCheckPoint> m_DistanceCheckPoints;
	
	private ISceneLayerContext m_Context;
	
	private float m_MaxDistance;
	private float m_MinBlockWidth;
	
	private List<Candidate> m_SequenceCandidates;
	private List<SequenceBin> m_SequenceBins;
	
	private List<Candidate> m_CurrentCandidates;
	private List<Candidate> m_NextCandidates;
	
	private class Candidate
	{
		public GameObject go;
		public GameObject instance;
		public float width;
		public float distance_normalized;
	}
	private class SequenceBin
	{
		public List<int> indices = new List<int>();
	}
	
	[System.Serializable]
	public class DistanceCheckPoint
	{
		public float NormalizedDistance;
		public List<GameObject> Candidates;
		public List<float> Weights;
		public List<float> NormalizedWeights;
	}
	private void Awake()
	{
		m_Context = SceneLayerContext.Instance;
		
		m_MinBlockWidth = m_Context.GetMinBlockWidth();
		// Scaled like the per-frame distance, so both share units.
		m_MaxDistance = m_Context.GetLevelDistanceLength() * m_SpeedFactor * m_Context.GetLevelSpeedScale();
		
		Validate();
		InitializeSequences();
	}
	private void Update()
	{
		float distance = Mathf.Max(0, m_Context.GetGlobalDistance() * m_SpeedFactor * m_Context.GetLevelSpeedScale() );
		
		// Distance 25 with minimum width 10 is bin 2, so bins 2 and 3 are searched.
		int bin_index = Mathf.FloorToInt( distance / m_MinBlockWidth );
		
		m_NextCandidates.Clear();
		
		if( m_SequenceBins.Count > bin_index )
		{
			SelectSequenceCandidates( m_NextCandidates, m_SequenceBins[ bin_index ], distance );
		}
		if( m_SequenceBins.Count > (bin_index+1) )
		{
			SelectSequenceCandidates( m_NextCandidates, m_SequenceBins[ bin_index+1 ], distance );
		}
		
		for( int i = 0; i < m_CurrentCandidates.Count; i++ )
		{
			// Candidates compare by reference, so a block kept from last frame keeps its instance.
			int index = m_NextCandidates.IndexOf( m_CurrentCandidates[i] );
			if( index == -1 )
			{
				PoolSpawner.DeSpawn( m_CurrentCandidates[i].instance );
				// Cleared so a later reselection spawns a new instance.
				m_CurrentCandidates[i].instance = null;
			}
			else
			{
				m_NextCandidates[index] = m_CurrentCandidates[i];
			}
		}
		
		for( int i = 0; i < m_NextCandidates.Count; i++ )
		{
			GameObject go = m_NextCandidates[i].instance;

			if( null == go )
			{
				go = PoolSpawner.Spawn( m_NextCandidates[i].go, transform );
				m_NextCandidates[i].instance = go;
			}
			
			float local_pos_x = m_NextCandidates[i].distance_normalized * m_MaxDistance;
			
			// Checkpoint 0.5 with m_MaxDistance 200 sits at 100; at distance 95 its local x is 5.
			go.transform.localPosition = new Vector3( local_pos_x - distance, 0f );
		}
		
		//swap
		List<Candidate> tmp = m_CurrentCandidates;
		// m_NextCandidates is cleared at the start of the next Update.
		m_CurrentCandidates = m_NextCandidates;
		m_NextCandidates = tmp;
	}
	
	public void Validate()
	{
		if(null == m_DistanceCheckPoints)
		{
			m_DistanceCheckPoints = new List<DistanceCheckPoint>();
		}
		
		for( int i = 0; i < m_DistanceCheckPoints.Count; i++ )
		{
			DistanceCheckPoint p = m_DistanceCheckPoints[i];
			if(null == p.Candidates)
			{
				p.Candidates = new List<GameObject>();
			}
			
			CoreUtilities.ValidateList<float>( ref p.Weights, p.Candidates.Count, 1f );
			p.NormalizedWeights = CoreUtilities.CalculateNormalizedWeights( p.Weights );
		}
		// Update needs these lists; calling Validate again loses track of spawned instances.
		m_CurrentCandidates = new List<Candidate>();
		m_NextCandidates = new List<Candidate>();
	}
	private void InitializeSequences()
	{
		// The same non-zero level seed and object hash give the same picks, drawn in checkpoint
		// order.
		System.Random random = new System.Random( CoreUtilities.GetSceneLayerSeed( m_Context.GetLevelSeed(), gameObject ) );
		
		m_SequenceCandidates = new List<Candidate>();
		m_SequenceBins = new List<SequenceBin>();
		
		foreach( DistanceCheckPoint dcp in m_DistanceCheckPoints )
		{
			float nr = (float)random.NextDouble();
			
			Candidate c = new Candidate();
			
			for( int j = 0; j < dcp.NormalizedWeights.Count; j++ )
			{
				if( dcp.NormalizedWeights[j] > nr )
				{
					c.go = dcp.Candidates[j];
					c.width = CoreUtilities.GetSceneBlockWidth(c.go, m_MinBlockWidth);
					c.distance_normalized = dcp.NormalizedDistance;
					break;
				}
			}
			// A checkpoint with no candidate picked places no block.
			if( null == c.go )
				continue;
			float distance = c.distance_normalized * m_MaxDistance;
			int sequence_index = m_SequenceCandidates.Count;
			int bin_index_start = Mathf.FloorToInt( distance / m_MinBlockWidth );
			// Distance 100 and width 25 with minimum width 10 cover bins 10 to 12; width is never
			// below the minimum, so each block spans at least two bins.
			int bin_index_end = Mathf.FloorToInt( ( distance + c.width ) / m_MinBlockWidth );
			
			//add into bins
			//expand
			for( int k=bin_index_start; k<=bin_index_end; k++ )
			{
				while( k >= m_SequenceBins.Count)
				{
					m_SequenceBins.Add( new SequenceBin() );
				}
				m_SequenceBins[ k ].indices.Add( sequence_index );
			}
			
			m_SequenceCandidates.Add( c );
		}
	}
	private void SelectSequenceCandidates( List<Candidate> result, SequenceBin bin, float distance )
	{
		for( int i = 0; i < bin.indices.Count; i++ )
		{
			Candidate c = m_SequenceCandidates[ bin.indices[i] ];
			float local_pos_x = c.distance_normalized * m_MaxDistance;
			// One minimum width ahead, matching Update's one-bin look-ahead.
			float spawn_end_x = distance + m_MinBlockWidth;
			bool possible_to_add = false;
			//is current distance point in a candidate?
			possible_to_add |= local_pos_x <= distance && distance <= local_pos_x + c.width;
			//can next distance point walk into a candidate?
			possible_to_add |= local_pos_x <= spawn_end_x && spawn_end_x <= local_pos_x + c.width;
			if( possible_to_add )
			{
				// A block spanning both searched bins would otherwise be added twice.
				if( !result.Contains( c ) )
				{
					result.Add( c );
				}
			}
		}
	}
}
