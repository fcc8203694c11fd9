using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using Lorvitor.ScoringEngine.Core;

/// <summary>
/// Narrows an underlying marker query to one marker type: query and iterator calls are passed down
/// with the type ANDed into the expression, and only add and delete notifications of that type are
/// forwarded.
/// </summary>
internal sealed class MarkerFilter : IClearable, IFinder, IMarkerQuery
{
	/// <summary>
	/// 下層のMarkerQueryオブジェクト
	/// </summary>
	private readonly IMarkerQuery m_Markers;

	/// <summary>
	/// クエリの条件になっているMarkerType
	/// </summary>
	private readonly MarkerType m_Type;

	/// <summary>
	/// マーカーの登録前に呼び出されるイベント
	/// </summary>
	public event EventHandler<MarkerEventArgs> MarkerAdded;

	/// <summary>
	/// マーカーの削除前に呼び出されるイベント
	/// </summary>
	public event EventHandler<MarkerEventArgs> MarkerDeleted;

	/// <summary>
	/// マーカーの編集時、編集前に呼び出されるイベント
	/// </summary>
	public event EventHandler<MarkerEventArgs> MarkerModified;

	/// <summary>
	/// クエリ結果がクリアされたことを通知するイベント
	/// </summary>
	public event EventHandler Cleared;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="markers">基にするするMarkerQueryオブジェクト</param>
	/// <param name="type">指定したMarkerType</param>
	internal MarkerFilter( IMarkerQuery markers, MarkerType type )
	{
		// The type is copied, so later changes to the caller's MarkerType object do not change
		// this filter.
		m_Type = new MarkerType( type );

		m_Markers = markers;
		// Subscribing here keeps this filter reachable from the underlying query until Close is
		// called.
		m_Markers.MarkerAdded += this.m_Markers_MarkerAdded;
		m_Markers.MarkerDeleted += this.m_Markers_MarkerDeleted;
	}

	/// <summary>
	/// 下層のMarkerQueryのイベント購読を解除する
	/// </summary>
	public void Close()
	{
		// Call Close when the filter is discarded, or the underlying query keeps raising events
		// into it.
		m_Markers.MarkerAdded -= this.m_Markers_MarkerAdded;
		m_Markers.MarkerDeleted -= this.m_Markers_MarkerDeleted;
	}

	/// <summary>
	/// マーカーの個体キーを取得する。
	/// </summary>
	/// <value>The marker keys.</value>
	public MarkerKey[] MarkerKeys
	{
		get
		{
			IEnumerable<MarkerKey> markerKeys = m_Markers.MarkerKeys;

			// Type is checked first so the existence check only runs for keys of the matching
			// type.
			return markerKeys
				.Where( m => this.Check( m ) )		// MarkerType が一致しているか
				.Where( m => this.Check2( m ) )		// マーカーが存在しているか
				.ToArray();
		}
	}

	/// <summary>
	/// マーカーを検索します。
	/// マーカー情報の変更も可能です。
	/// </summary>
	/// <param name="period">基準時間</param>
	/// <param name="relation">基準時間とのリレーション</param>
	/// <param name="expression">検索条件にするマーカー要素と値との演算子</param>
	/// <returns>検索対象となるMarkerType</returns>
	public IFindResult Find( Period period, Period.Relation relation, Expression expression )
	{
		// The type condition is combined with the caller's expression, so results can never
		// include markers of another type.
		return ((IFinder)m_Markers).Find( period, relation, expression & (Expression)this.m_Type );
	}

	/// <summary>
	/// 期間と指定したMarkerTypeにマッチする次のMarkerを取得する
	/// </summary>
	/// <param name="expression">マーカーの条件</param>
	/// <param name="when">検索開始する時刻</param>
	/// <returns>終点が存在しない場合は、null</returns>
	public IMarkerIterator NextIteratorAt( Expression expression, DateTime when )
	{
		// The returned iterator comes from the underlying query and is not filtered again here, so
		// the type must be part of the expression.
		return this.m_Markers.NextIteratorAt( expression & (Expression)this.m_Type, when );
	}

	/// <summary>
	/// 期間と指定したMarkerTypeにマッチする１つ前のMarkerを取得する
	/// </summary>
	/// <param name="expression">マーカーの条件</param>
	/// <param name="when">検索開始する時刻</param>
	/// <returns>始点が存在しない場合は、null</returns>
	public IMarkerIterator PreviousIteratorAt( Expression expression, DateTime when )
	{
		return this.m_Markers.PreviousIteratorAt( expression & (Expression)this.m_Type, when );
	}

	#region 内部情報の取得
	/// <summary>
	/// If has loaded all markers, this attribute will be true
	/// </summary>
	public bool HasLoaded
	{
		get
		{
			return this.m_Markers.HasLoaded;
		}
	}
	#endregion

	#region プライベートメソッド
	/// <summary>
	/// 指定したMarkerTypeと一致しているか
	/// </summary>
	/// <param name="key">チェック対象になるMarkerID</param>
	/// <returns>条件にマッチする: true , マッチしない: false</returns>
	private bool Check( MarkerKey key )
	{
		//- 指定したMarkerTypeと一致しているか
		if ( !m_Type.IsTheSameTypeAs( key.Type ) )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// マーカーが存在しているか
	/// </summary>
	/// <param name="key">チェック対象になるMarkerID</param>
	/// <returns>条件にマッチする: true , マッチしない: false</returns>
	private bool Check2( MarkerKey key )
	{
		// The key is an expression: this searches this filter for markers with that key.
		return this.Find( Period.Any, Period.Relation.Overlaps, key ).Count > 0;
	}

	/// <summary>
	/// マーカーの追加イベントの転送
	/// </summary>
	/// <param name="sender">コール呼び出し元オブジェクト</param>
	/// <param name="e">マーカー情報</param>
	void m_Markers_MarkerAdded( object sender, MarkerEventArgs e )
	{
		//- 指定したMarkerTypeと一致しているか
		if ( !m_Type.IsTheSameTypeAs( e.Marker.Key.Type ) )
		{
			return;
		}

		// MarkerModified is never raised from the underlying query, because only add and delete
		// are subscribed.
		this.RaiseMarkerAdded( e );
	}

	/// <summary>
	/// マーカーの削除イベントの転送
	/// </summary>
	/// <param name="sender">コール呼び出し元オブジェクト</param>
	/// <param name="e">マーカー情報</param>
	void m_Markers_MarkerDeleted( object sender, MarkerEventArgs e )
	{
		//- 指定したMarkerTypeと一致しているか
		if ( !m_Type.IsTheSameTypeAs( e.Marker.Key.Type ) )
		{
			return;
		}

		this.RaiseMarkerDeleted( e );
	}

	/// <summary>
	/// マーカーの追加イベントの転送
	/// </summary>
	/// <param name="e">マーカー情報</param>
	protected void RaiseMarkerAdded( MarkerEventArgs e )
	{
		// Raising does nothing when no handler is attached.
		if ( MarkerAdded != null )
		{
			MarkerAdded( this, e );
		}
	}

	/// <summary>
	/// マーカーの削除イベントの転送
	/// </summary>
	/// <param name="e">マーカー情報</param>
	protected void RaiseMarkerDeleted( MarkerEventArgs e )
	{
		if ( MarkerDeleted != null )
		{
			MarkerDeleted( this, e );
		}
	}

	/// <summary>
	/// マーカーの編集イベントの転送
	/// </summary>
	/// <param name="e">マーカー情報</param>
	protected void RaiseMarkerModified( MarkerEventArgs e )
	{
		if ( MarkerModified != null )
		{
			MarkerModified( this, e );
		}
	}
	#endregion
}
