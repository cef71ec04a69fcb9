/*
 * Chooses the next block from a weighted candidate list; Validate makes one weight per candidate,
 * defaulting to 1, and NextBlock caches their cumulative form.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SceneBlock
/// </summary>
public class SceneBlock : MonoBehaviour 
{
	public List<GameObject> m_NextCandidates;
	public List<float> m_Weights;
	public float m_MinWidth = 10f;
	
	private List<float> m_NormalizedWeights;
	
	public void Validate()
	{
		if(null == m_NextCandidates)
		{
			m_NextCandidates = new List<GameObject>();
		}
		CoreUtilities.ValidateList<float>( ref m_Weights, m_NextCandidates.Count, 1f );
	}
    public GameObject NextBlock(System.Random random)
    {
        // Rebuilt only when the count changes, so editing weight values alone keeps the old table.
        if (m_NormalizedWeights == null || m_NormalizedWeights.Count != m_Weights.Count)
        {
            m_NormalizedWeights = CoreUtilities.CalculateNormalizedWeights(m_Weights);
        }
        if (m_NormalizedWeights.Count <= 0)
        {
            return null;
        }
	    float p = (float)random.NextDouble();

	    // Weights 1 and 3 give 0.25 and 1.0; a draw of 0.6 returns the second candidate.
	    for( int i = 0; i < m_NormalizedWeights.Count; i++ )
	    {
		    if( m_NormalizedWeights[i] > p )
		    {
			    return m_NextCandidates[i] ;
		    }
	    }

	    return null;
    }
}
