using UnityEngine;

public class CircleMesh : MonoBehaviour {
	public int SkillNumer=0;
	/// <summary>
	/// Degrees per slice, used as a divisor, so it must be positive.
	/// </summary>
	public int SLICE_ANGLE = 2;
	public Material mat;
	
	private MeshFilter _circleMeshFilter;
	private Mesh _circleMesh;			//new一个Mesh

	private Vector3[] _circleVertices;	//圆上的各个顶点
	private Vector2[] _circleUV;			//顶点上的贴图UV

	private Color[] _circleColor;		//顶点上的颜色信息

	private int[] _circleIndex;			//三角面顶点连接方式
	
	// 圆的参数
	public float _angle = 0;	//旋转角度
	public int Min;
	public int Max;
	/// <summary>
	/// Sweep speed in degrees per second.
	/// </summary>
	public int Rate;
	
	private bool Rotation=false;
	// Use this for initialization
	void Start () {
		if ( GameRunningData.m_pIns == null || !GameRunningData.m_pIns.isSkillCD_On) return;
		//给它添加Mesh组件
		_circleMeshFilter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
		
		//材质
		gameObject.renderer.material = mat;
		
		//create一个圆，并赋值给_circleMesh
		_circleMesh = new Mesh();
		_angle = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if ( GameRunningData.m_pIns == null || !GameRunningData.m_pIns.isSkillCD_On) {
			Debug.Log(":   dont work ");
			return;
		}
		
		if ( Rotation ){
			_angle += Time.deltaTime * Rate;
		} else return;
		// The finish check runs before the mesh is built, so the last frame draws the full
		// 360-degree ring; later frames return early and leave that mesh in place.
		if ( _angle > 359f && Rotation ){
			Rotation = false;
			_angle = 360f;
			FinishCD();
		}
		// Skipping the modulo keeps 360 from wrapping to 0.
		if ( _angle != 360f )
			_angle = _angle%360;		//防止角度超过360度
		// 为了解决在FPS低的时候会有马赛克的问题，引入了 SLICE_ANGLE 使得面数固定
		int _circleCount = (int)_angle;
		// 角度除以SLICE_ANGLE
		_circleCount = _circleCount/SLICE_ANGLE;
		// Example with SLICE_ANGLE 2 and _angle 45.7: 45/2 = 22, plus one gives 23 spokes, 46
		// vertices and 22 quads, the last spoke at 44 degrees.
		_circleCount += 1;
		
		_circleVertices = new Vector3[_circleCount * 2];
		_circleUV = new Vector2[_circleCount * 2];
		_circleColor = new Color[_circleCount*2];
		// Below one slice (_circleCount 1) this length is zero and no triangles are drawn.
		_circleIndex = new int[((_circleCount-1)*2)*3] ;	//构成扇形的面的数量是分割的角度数量；*2是每个面有2个三角形；*3是每个三角形有3个顶点
		
		for(int i = 0; i < _circleCount; i++ )
		{//圆上的各个点
			float angle  = (float)i * (float)SLICE_ANGLE * Mathf.Deg2Rad;//Degree to radians
			
			float posMinX = Min * Mathf.Cos(angle);
			float posMaxX = Max * Mathf.Cos(angle);
			
			float posMinY = Min * Mathf.Sin(angle);
			float posMaxY = Max * Mathf.Sin(angle);
			
			// Even indices are outer-radius points and odd indices are inner-radius points, both
			// on the same spoke.
			_circleVertices[ i*2     ] = new Vector3(posMaxX, posMaxY,0);//计算顶点的坐标
			_circleVertices[ i*2 + 1 ] = new Vector3(posMinX, posMinY,0);
			
			_circleColor[i*2] = Color.white;	//各顶点初始化颜色
			_circleColor[i*2+1] = Color.white;	
			
			// U falls from 1 at the first spoke to 0 at the last, so the texture stretches across
			// the arc whatever its angle.
			float _numUV = (float)1.0/(_circleCount-1);
			_circleUV[i*2] = new Vector2(1-i*_numUV, 1);	//贴图里，某点的UV
			_circleUV[i*2+1] =new Vector2(1-i*_numUV, 0);	
		}
		
		for (int i = 0; i < _circleCount-1; i++)   //画三角形面数要减1，从0开始记录
        {//画三角形的方式（是从前往后，还是从后往前，以此类推）
			// Slice i becomes two triangles over spokes i and i+1: (outer i, inner i, outer i+1)
			// and (outer i+1, inner i, inner i+1).
			_circleIndex[6*i  ] =      i*2; //计算索引数组，这样就可以从_circleVertices取出数据来组成三角面了 		   
            _circleIndex[6*i+1] =      i*2 +1;
            _circleIndex[6*i+2] =      i*2 +2;
			
			_circleIndex[6*i+3] =      i*2 +2;
            _circleIndex[6*i+4] =      i*2 +1;
            _circleIndex[6*i+5] =      i*2 +3;
        }

		// Clearing first lets a shorter vertex array be set without the old triangle indices
		// pointing past its end.
		_circleMesh.Clear();		//清理掉之前所有mesh信息
		
		_circleMesh.vertices = _circleVertices;	//给_circleMesh各种参数赋值Vertex，是上面循环计算出来的
		_circleMesh.colors = _circleColor;
		_circleMesh.uv = _circleUV;
		_circleMesh.triangles = _circleIndex;
		
		
		_circleMeshFilter.mesh = _circleMesh;	//给MeshFilter的mesh赋值为_circleMesh
		
		}

	void CheckSkill(){
		if ( !Rotation ) {
			GameObject skillManager = GameObject.FindWithTag("SkillUIController");
			if ( SkillNumer == 1) {
				
				skillManager.SendMessage("CreateMagicCircle_01");
			} else if ( SkillNumer == 2) {
				
				skillManager.SendMessage("CreateMagicCircle_02");
			} else if ( SkillNumer == 3 ){
				
				skillManager.SendMessage("CreateMagicCircle_03");
			}
			
		}
	}
	
	/// <summary>
	/// Ignored while sweeping; Refresh restarts regardless.
	/// </summary>
	void ReStartCD(){
		if ( Rotation ) return;
		GameObject skillManager = GameObject.FindWithTag("SkillUIController");
		Rotation = true;
		_angle = 0;
		if ( SkillNumer == 1) {

			skillManager.SendMessage("CDRestart_01");
		} else if ( SkillNumer == 2) {
			
			skillManager.SendMessage("CDRestart_02");
		} else if ( SkillNumer == 3 ){
			
			skillManager.SendMessage("CDRestart_03");
		}
			
	}
	
	void ShowShadow(){
	}	
	
	void Refresh(){
		Rotation = true;
		_angle = 0;
		GameObject skillManager = GameObject.FindWithTag("SkillUIController");
		if ( SkillNumer == 1) {
			
			skillManager.SendMessage("CDRestart_01");
		} else if ( SkillNumer == 2) {
			
			skillManager.SendMessage("CDRestart_02");
		} else if ( SkillNumer == 3 ){
			
			skillManager.SendMessage("CDRestart_03");
		}	
	}
	
	void FinishCD(){
		Rotation = false;
		GameObject skillManager = GameObject.FindWithTag("SkillUIController");
		if ( SkillNumer == 1) {
			
			skillManager.SendMessage("CDFinish_01");
		} else if ( SkillNumer == 2) {
			
			skillManager.SendMessage("CDFinish_02");
		} else if ( SkillNumer == 3 ){
			
			skillManager.SendMessage("CDFinish_03");
		}
	}
}
