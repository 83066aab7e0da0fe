// Stand-in for the roulette game's server: the socket.io game hosts the game opens for online
// multiplayer, play with friends and tournaments (www.game-server-one/two.example:3001/socket.io/),
// and the MobileApi web host (webapi.js). One Node process, plain http + socket.io 4.8.4, with every
// account, room, match and bet held in memory and every answer computed from the requests.
// Start: `node stubs/server/server.js` serves on 127.0.0.1:3001 (PORT changes the port; BET_SECONDS,
// default 40, is the betting window; MATCH_WAIT, default 2, the seconds a new room waits for players).
//
// Socket events (payloads as JSON objects or JSON strings; every reply is one argument {body: …}):
//   join-game "userId"                 -> Waiting_For_Players, then genrateMatch {matchIdArray:{matchId, roomNo, userId1..userId5}}
//   create-room "userId"               -> view-room "RoomId :<code>"
//   join-room {userId, roomId}         -> Waiting_For_Play_with_friends {message, body:[{userId, username}]} to the room, or to the
//                                         sender {message:"Please enter correct roomId" | "Room is full" | "Match is Over", body:[]};
//                                         two players or more start the room: getmatchId {matchArray:{matchId, roomNo, userId1..5}}
//   join-tournament {userId, tournamentId} -> Waiting_For_Tournament_Players (pays the entry fee), then getTournamentMatchId {matchIdArray}
//   temp-bet / temp-pwf-bet / temp-tournament-bet {matchId, from, Bets:[{numberIndex, chipsValue, chipsCount}]}
//                                      -> temp-bet-success / temp-pwf-bet-success / temp-tournament-bet-success, the same body to the room
//   (bots, during the window)          -> online-bots-chips-success / tournament-bots-chips-success (rematch-… names after round 1)
//                                         {userId, matchId, bets:[{number, betValue}]}
//   submit-bet {matchId, auth, bets:[{number, betValue}]} -> online-meta-data-success / tournament-meta-data-success
//                                         (online-rematch-… etc. after round 1) {userId, matchId, message, totalBetValue}; none in
//                                         play with friends
//   (window end: BET_SECONDS after the start, or once every connected player submitted)
//                                      -> online-statechange / play-with-friends / tournament-statechange
//                                         {matchId, stateStatus:2, arrayOfNumber:{number}}
//   get-online-output, get-online-rematch-output, get-pwf-output, get-pwf-rematch-output, get-tournament-output,
//   get-tournament-rematch-output {matchId, auth} -> <event>-success
//                                         {userId, matchId, currentChips, message:"You Win"|"You lose"|"No record found",
//                                          resultObject:{winingBetValue, looseBetValue, totalBetValue, winningNumber, bets:[{number, betValue, winValue}]}}
//   rematch {userId, roomNo} / rematch-pwf {roomNo, roomId} / rematchTournament {userId, matchId, tournamentId}
//                                      -> Waiting_For_Rematch_Players / …_PWF_… / …_Tournament_…, then the next match start
//                                         once every connected player asked (or 5 s after the first ask)
//   get-online-match-status / get-pwf-match-status / get-tournament-match-status {matchId, auth} -> <event>-success
//                                         {userId, matchId, roomNo, stateStatus (1 betting, 2 spinning, 3 over), remainingTime, arrayOfNumber:{number}}
//   reconnect-online {userId, roomNo} / reconnect-pwf {userId, roomId} / reconnect-tournament {userId, roomNo, tournamentId}
//                                      -> reconnect-online-player-success / reconnect-pwf-player-success /
//                                         reconnect-tournament-player-success {userId, roomNo, roomId, matchId}
//   disconnect-online / disconnect-pwf / disconnect-tournament {userId} -> left-user / left-play-with-friends /
//                                         left-tournament-user {userId} to the room (a dropped socket counts as leaving after 15 s)
//   (tournament rounds run on their own: the next starts at the round's end, once the spin and the result screen are over;
//    after the last)
//                                      -> get-tournament-winner-history [{userId, username, winChips (net won over the rounds),
//                                         position}] best first; the winner gets the entry fee times the seats
// Timings: betting window BET_SECONDS (40); the spin state lasts 27 s (remainingTime counts down to the round's end, which is
// 27 s after the window; stateStatus 3 in its last 8 s); open final bets are settled 11 s after the window.
// Bots have ids below 0; rooms of online and tournament play are filled with them to five seats (friends' rooms have none).
// Draws are 0-36 on every table; a "00" bet is taken and loses.
'use strict';
const http = require('http');
const { Server } = require('socket.io');

const PORT = +process.env.PORT || 3001;
const BET_SECONDS = +process.env.BET_SECONDS || 40;
const MATCH_WAIT = process.env.MATCH_WAIT !== undefined ? +process.env.MATCH_WAIT : 2;
const SPIN_SECONDS = 27, SETTLE_SECONDS = 11, REMATCH_WAIT = 5, LEAVE_GRACE = 15, SEATS = 5;

// ---- shared state and rules (also used by webapi.js) ----
const RED = new Set([1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36]);
const BOT_NAMES = ['Olivia', 'Liam', 'Emma', 'Noah', 'Ava', 'Lucas', 'Mia', 'Ethan', 'Zoe', 'Leo'];
const OUTSIDE = ['red', 'black', 'even', 'odd', 'low_number', 'high_number', 'first_dozens', 'second_dozens', 'third_dozens',
  'first_special', 'second_special', 'third_special'];

const shared = {
  START_CHIPS: 5000,
  users: new Map(),     // id -> {id, username, email, password, socialId, mobileNo, account_type, chips, gold, token, transactions, reward}
  bots: new Map(),      // id (<= 0) -> {id, username, chips}
  topUps: [],           // {requestId, fromUserId, toUserId, amount, status (1 pending, 2 accepted, 3 rejected), date}
  nextUserId: 1,
  nextMatchId: 1,
  chipsCriterias: {
    OnlineMultiplayer: { MIN_CHIPS_TO_SHOW: 10, MAX_CHIPS_TO_SHOW: 500, MIN_BET: 10, MAX_BET: 5000 },
    PlayWithFriends: { MIN_CHIPS_TO_SHOW: 10, MAX_CHIPS_TO_SHOW: 1000, MIN_BET: 10, MAX_BET: 10000 },
    SinglePlayer: { MIN_CHIPS_TO_SHOW: 1, MAX_CHIPS_TO_SHOW: 100, MIN_BET: 1, MAX_BET: 1000 },
    Tournament: { MIN_CHIPS_TO_SHOW: 10, MAX_CHIPS_TO_SHOW: 100, MIN_BET: 10, MAX_BET: 1000 },
    Live: { MIN_CHIPS_TO_SHOW: 5, MAX_CHIPS_TO_SHOW: 500, MIN_BET: 5, MAX_BET: 5000 },
  },
  CHIP_VALUES: [1, 5, 10, 25, 50, 100, 500, 1000],
  tournaments: [
    { id: '1', name: 'Daily Cup', participatingChip: '100', minimumBet: '10', maximumBet: '500', chipsAllow: '10,50,100', noOfRounds: '3' },
    { id: '2', name: 'High Rollers', participatingChip: '1000', minimumBet: '100', maximumBet: '5000', chipsAllow: '100,500,1000', noOfRounds: '5' },
  ],
  spinWheelValues: [50, 100, 150, 200, 250, 500, 750, 1000],

  // The numbers ("0", "00", "1".."36") a bet place covers: numbers joined by '_' or '/' ("1_2", "1/2/4/5"), and the named
  // places the tables send; [] for a name that covers nothing.
  covers(place) {
    const s = String(place == null ? '' : place).trim();
    const key = s.toLowerCase().replace(/[\s_\/-]/g, '');
    const range = (a, b) => { const r = []; for (let n = a; n <= b; n++) r.push(n); return r; };
    const all = range(1, 36), col = (m) => all.filter((n) => n % 3 === m);
    const named = {
      red: all.filter((n) => RED.has(n)), black: all.filter((n) => !RED.has(n)),
      even: all.filter((n) => n % 2 === 0), odd: all.filter((n) => n % 2 === 1),
      lownumber: range(1, 18), onetoeighteen: range(1, 18), highnumber: range(19, 36), ninteentothirtysix: range(19, 36),
      firstdozens: range(1, 12), firsttwelve: range(1, 12), seconddozens: range(13, 24), secondtwelve: range(13, 24),
      thirddozens: range(25, 36), thirdtwelve: range(25, 36), firstspecial: col(1), secondspecial: col(2), thirdspecial: col(0),
      '2to1': col(0), '2to1center': col(2), '2to1bottom': col(1),
    };
    if (named[key]) return named[key].map(String);
    const parts = s.split(/[_\/]/).map((p) => p.trim());
    if (!parts.every((p) => p === '00' || (/^\d{1,2}$/.test(p) && +p <= 36))) return [];
    return [...new Set(parts.map((p) => (p === '00' ? '00' : String(+p))))];
  },
  // Payout multiple by the numbers covered: 36 / covered - 1 (35, 17, 11, 8, 6, 5, 2, 1).
  multiple: (covered) => Math.floor(36 / covered) - 1,
  validBet(b) {
    const c = shared.covers(b && b.number);
    return c.length > 0 && Number.isInteger(+b.betValue) && +b.betValue > 0;
  },
  // What bets [{number, betValue}] win on the drawn number: win = profit of the winning places, lose = stakes of the others.
  settle(bets, number) {
    const r = { win: 0, lose: 0, total: 0, onNumber: 0, rows: [] };
    for (const b of bets) {
      const c = shared.covers(b.number), v = +b.betValue;
      r.total += v;
      if (c.includes(String(number))) {
        const w = v * shared.multiple(c.length);
        r.win += w; r.onNumber += v; r.rows.push({ number: b.number, betValue: v, winValue: w });
      } else {
        r.lose += v; r.rows.push({ number: b.number, betValue: v, winValue: -v });
      }
    }
    return r;
  },
  draw: () => String(Math.floor(Math.random() * 37)),
  bot(id) {
    id = +id;
    if (!shared.bots.has(id)) shared.bots.set(id, { id, username: BOT_NAMES[Math.abs(id) % BOT_NAMES.length], chips: shared.START_CHIPS });
    return shared.bots.get(id);
  },
  nextBotId: -1,
  // A player by id: a user, or a bot for ids of 0 or less; null for an unknown user.
  player(id) {
    if (id === undefined || id === null || String(id).trim() === '' || isNaN(+id)) return null;
    return +id <= 0 ? shared.bot(id) : shared.users.get(+id) || null;
  },
  userByToken: (token) => [...shared.users.values()].find((u) => u.token && u.token === token) || null,
  // Changes a player's chips, keeping a transaction row for users.
  credit(who, amount, description) {
    who.chips += amount;
    if (who.transactions && amount !== 0) {
      who.transactions.unshift({ id: who.transactions.length + 1, date: new Date().toISOString().slice(0, 16).replace('T', ' '), description, amount });
    }
  },
};

function log(...a) { if (!process.env.QUIET) console.log(new Date().toISOString().slice(11, 23), ...a); }

// ---- http server: the web API ----
const webapi = require('./webapi')(shared, log);
const server = http.createServer((req, res) => webapi(req, res));
const io = new Server(server, { cors: { origin: '*' } });

// ---- socket.io: rooms and matches ----
const MODES = {
  online: { start: 'genrateMatch', wait: 'Waiting_For_Players', rewait: 'Waiting_For_Rematch_Players', state: 'online-statechange',
    temp: 'temp-bet-success', meta: 'online-meta-data-success', rmeta: 'online-rematch-meta-data-success',
    bots: 'online-bots-chips-success', rbots: 'online-rematch-bots-chips-success', left: 'left-user',
    recon: 'reconnect-online-player-success', arr: 'matchIdArray', criteria: 'OnlineMultiplayer' },
  pwf: { start: 'getmatchId', wait: 'Waiting_For_Play_with_friends', rewait: 'Waiting_For_Rematch_PWF_Players', state: 'play-with-friends',
    temp: 'temp-pwf-bet-success', left: 'left-play-with-friends',
    recon: 'reconnect-pwf-player-success', arr: 'matchArray', criteria: 'PlayWithFriends' },
  tournament: { start: 'getTournamentMatchId', wait: 'Waiting_For_Tournament_Players', rewait: 'Waiting_For_Tournament_Rematch_Players',
    state: 'tournament-statechange', temp: 'temp-tournament-bet-success', meta: 'tournament-meta-data-success',
    rmeta: 'tournament-rematch-meta-data-success', bots: 'tournament-bots-chips-success', rbots: 'tournament-rematch-bots-chips-success',
    left: 'left-tournament-user', recon: 'reconnect-tournament-player-success', arr: 'matchIdArray', criteria: 'Tournament',
    end: 'get-tournament-winner-history' },
};
const rooms = new Map();     // roomNo -> room
const userRoom = new Map();  // userId -> room
let nextRoomNo = 1;

const now = () => Date.now() / 1000;
const key = (room) => 'room' + room.roomNo;
const emitRoom = (room, ev, body) => io.to(key(room)).emit(ev, { body });
const live = (room) => room.players.filter((p) => !p.left);
const connectedReals = (room) => room.players.filter((p) => !p.left && !p.bot && p.socketId);

function parse(p) {
  if (typeof p === 'string') { try { return JSON.parse(p); } catch (e) { return p; } }
  return p;
}
function userIdOf(socket, d) {
  if (socket.data.userId) return socket.data.userId;
  if (d && d.auth) { const u = shared.userByToken(d.auth); if (u) return u.id; }
  return d && d.userId !== undefined ? +d.userId : null;
}

function newRoom(mode, extra) {
  const room = Object.assign({ mode, roomNo: nextRoomNo++, players: [], match: null, round: 0, timers: [], gatherTimer: null, nextTimer: null }, extra);
  rooms.set(room.roomNo, room);
  return room;
}
function endRoom(room) {
  settleAll(room);
  for (const t of room.timers) clearTimeout(t);
  clearTimeout(room.gatherTimer); clearTimeout(room.nextTimer);
  for (const p of room.players) { clearTimeout(p.dropTimer); if (userRoom.get(p.userId) === room) userRoom.delete(p.userId); }
  rooms.delete(room.roomNo);
  log('room', room.roomNo, 'closed');
}
function later(room, seconds, fn) { const t = setTimeout(fn, seconds * 1000); room.timers.push(t); return t; }

function addPlayer(room, uid, socket) {
  let p = room.players.find((x) => x.userId === uid);
  if (!p) { p = { userId: uid, bot: false, net: 0 }; room.players.push(p); }
  Object.assign(p, { left: false, socketId: socket.id, wantsNext: false });
  clearTimeout(p.dropTimer);
  userRoom.set(uid, room);
  socket.data.userId = uid;
  socket.join(key(room));
  return p;
}

function seatsBody(room, m) {
  const seats = { matchId: m.matchId, roomNo: room.roomNo };
  const ids = live(room).map((p) => p.userId);
  for (let i = 0; i < SEATS; i++) seats['userId' + (i + 1)] = i < ids.length ? ids[i] : 0;
  if (room.code) seats.roomId = room.code;
  return { [MODES[room.mode].arr]: seats };
}

function startMatch(room) {
  settleAll(room);
  clearTimeout(room.gatherTimer); room.gatherTimer = null;
  clearTimeout(room.nextTimer); room.nextTimer = null;
  for (const t of room.timers) clearTimeout(t);
  room.timers = [];
  room.players = room.players.filter((p) => !p.left || room.mode === 'tournament');
  if (room.mode === 'online' || (room.mode === 'tournament' && room.round === 0)) {
    while (live(room).length < SEATS) room.players.push({ userId: shared.bot(shared.nextBotId--).id, bot: true, net: 0 });
  }
  for (const p of room.players) p.wantsNext = false;
  const m = { matchId: shared.nextMatchId++, round: ++room.round, start: now(), closedAt: null, number: null,
    bets: new Map(), submitted: new Set(), results: new Map() };
  room.lastMatch = room.match;
  room.match = m;
  for (const p of connectedReals(room)) p.startedMatch = m.matchId;
  log('room', room.roomNo, room.mode, 'match', m.matchId, 'round', m.round, 'players', live(room).map((p) => p.userId).join(','));
  emitRoom(room, MODES[room.mode].start, seatsBody(room, m));
  later(room, BET_SECONDS, () => closeBetting(room));
  for (const p of live(room).filter((x) => x.bot)) {
    const n = 1 + Math.floor(Math.random() * 3);
    for (let i = 0; i < n; i++) later(room, Math.min(3, BET_SECONDS * 0.2) + Math.random() * BET_SECONDS * 0.65, () => botBet(room, p));
  }
}

function botChipValues(room) {
  if (room.tournament) return room.tournament.chipsAllow.split(',').map(Number);
  const c = shared.chipsCriterias[MODES[room.mode].criteria];
  return shared.CHIP_VALUES.filter((v) => v >= c.MIN_CHIPS_TO_SHOW && v <= c.MAX_CHIPS_TO_SHOW);
}
function botBet(room, p) {
  const m = room.match;
  if (!m || m.closedAt !== null || p.left) return;
  const bot = shared.bot(p.userId), values = botChipValues(room);
  const number = Math.random() < 0.5 ? OUTSIDE[Math.floor(Math.random() * OUTSIDE.length)] : shared.draw();
  const betValue = values[Math.floor(Math.random() * values.length)];
  const mine = m.bets.get(bot.id) || [];
  if (mine.reduce((s, b) => s + b.betValue, 0) + betValue > bot.chips) return;
  mine.push({ number, betValue });
  m.bets.set(bot.id, mine);
  const mode = MODES[room.mode];
  emitRoom(room, m.round > 1 ? mode.rbots : mode.bots, { userId: bot.id, matchId: m.matchId, bets: [{ number, betValue }] });
}

function closeBetting(room) {
  const m = room.match;
  if (!m || m.closedAt !== null) return;
  m.closedAt = now();
  m.number = shared.draw();
  for (const t of room.timers) clearTimeout(t);
  room.timers = [];
  log('room', room.roomNo, 'match', m.matchId, 'number', m.number);
  emitRoom(room, MODES[room.mode].state, { matchId: m.matchId, stateStatus: 2, arrayOfNumber: { number: m.number } });
  for (const p of room.players.filter((x) => x.bot)) settleUser(room, m, p.userId);
  later(room, SETTLE_SECONDS, () => settleAll(room));
  later(room, SPIN_SECONDS, () => roundOver(room));
}

function settleUser(room, m, uid) {
  if (m.results.has(uid)) return m.results.get(uid);
  const who = shared.player(uid), bets = m.bets.get(uid);
  let res;
  if (!bets || !who) {
    res = { message: 'No record found', win: 0, lose: 0, total: 0, rows: [] };
  } else {
    const r = shared.settle(bets, m.number);
    shared.credit(who, r.win - r.lose, `Match ${m.matchId} (${room.mode}): number ${m.number}`);
    res = Object.assign(r, { message: r.win > 0 ? 'You Win' : 'You lose' });
    const p = room.players.find((x) => x.userId === uid);
    if (p) p.net += r.win - r.lose;
  }
  m.results.set(uid, res);
  return res;
}

// Settles every seat of a drawn match that is not settled yet.
function settleAll(room) {
  const m = room.match;
  if (m && m.closedAt !== null) for (const p of room.players) settleUser(room, m, p.userId);
}

function roundOver(room) {
  if (!rooms.has(room.roomNo)) return;
  room.match.over = true;
  if (room.mode === 'tournament') return nextTournamentRound(room);
  if (connectedReals(room).length === 0) endRoom(room);
}

function nextTournamentRound(room) {
  if (room.match.round < +room.tournament.noOfRounds && connectedReals(room).length) startMatch(room);
  else endTournament(room);
}

function endTournament(room) {
  const fee = +room.tournament.participatingChip;
  const rows = room.players.map((p) => ({ userId: p.userId, username: shared.player(p.userId).username, winChips: p.net }))
    .sort((a, b) => b.winChips - a.winChips).map((r, i) => Object.assign(r, { position: i + 1 }));
  const winner = shared.player(rows[0].userId);
  shared.credit(winner, fee * rows.length, `Tournament ${room.tournament.name}: winner`);
  log('room', room.roomNo, 'tournament over, winner', winner.id);
  emitRoom(room, MODES.tournament.end, rows);
  endRoom(room);
}

// The next match once every connected player asked for it (or REMATCH_WAIT after the first ask).
function wantNext(socket, room, uid) {
  const mode = MODES[room.mode], p = room.players.find((x) => x.userId === uid && !x.left);
  if (!p) return;
  p.socketId = socket.id;
  clearTimeout(p.dropTimer);
  socket.join(key(room));
  const m = room.match;
  if (m && m.closedAt === null) {
    if (p.startedMatch !== m.matchId) { p.startedMatch = m.matchId; socket.emit(mode.start, { body: seatsBody(room, m) }); }
    return;
  }
  p.wantsNext = true;
  socket.emit(mode.rewait, { body: { userId: uid, roomNo: room.roomNo, message: 'Waiting for other players' } });
  if (room.mode === 'tournament' || (room.mode === 'pwf' && live(room).length < 2)) return;
  if (connectedReals(room).every((x) => x.wantsNext)) startMatch(room);
  else if (!room.nextTimer) room.nextTimer = setTimeout(() => { room.nextTimer = null; startIfReady(room); }, REMATCH_WAIT * 1000);
}

// Play with friends needs two players; the other modes seat bots.
function startIfReady(room) {
  if (rooms.has(room.roomNo) && (room.mode !== 'pwf' || live(room).length >= 2)) startMatch(room);
}

function leave(room, uid) {
  const p = room.players.find((x) => x.userId === uid && !x.left);
  if (!p) return;
  p.left = true; p.socketId = null;
  clearTimeout(p.dropTimer);
  if (userRoom.get(uid) === room) userRoom.delete(uid);
  log('room', room.roomNo, 'user left', uid);
  emitRoom(room, MODES[room.mode].left, { userId: uid, roomNo: room.roomNo });
  for (const s of io.sockets.sockets.values()) if (s.data.userId === uid) s.leave(key(room));
  if (!room.players.some((x) => !x.left && !x.bot)) endRoom(room);
}

function status(room, uid) {
  const m = room && room.match;
  if (!m) return { userId: uid, matchId: '', roomNo: room ? room.roomNo : '', stateStatus: 0, remainingTime: 0, arrayOfNumber: { number: '' } };
  const t = now();
  const remaining = m.closedAt === null ? m.start + BET_SECONDS - t + SPIN_SECONDS : m.closedAt + SPIN_SECONDS - t;
  const stateStatus = m.closedAt === null ? 1 : remaining >= 8 ? 2 : 3;
  return { userId: uid, matchId: m.matchId, roomNo: room.roomNo, stateStatus, remainingTime: Math.max(0, Math.floor(remaining)),
    arrayOfNumber: { number: m.number === null ? '' : m.number } };
}

function joinMatchmaking(socket, mode, uid, extra) {
  const old = userRoom.get(uid);
  if (old) leave(old, uid);
  let room = [...rooms.values()].find((r) => r.mode === mode && r.gatherTimer
    && (!extra || r.tournament.id === extra.tournament.id) && live(r).length < SEATS);
  if (!room) {
    room = newRoom(mode, extra);
    room.gatherTimer = setTimeout(() => startMatch(room), MATCH_WAIT * 1000);
  }
  addPlayer(room, uid, socket);
  socket.emit(MODES[mode].wait, { body: { userId: uid, roomNo: room.roomNo, message: 'Waiting for players' } });
  if (live(room).length >= SEATS) startMatch(room);
}

function pwfPlayers(room) {
  return live(room).map((p) => ({ userId: p.userId, username: shared.player(p.userId).username }));
}

io.on('connection', (socket) => {
  const on = (ev, fn) => socket.on(ev, (payload) => {
    const d = parse(payload);
    log('<-', ev, typeof d === 'object' ? JSON.stringify(d) : d);
    try { fn(d); } catch (e) { log('error in', ev, e.stack); }
  });
  const refuse = (ev, uid, message) => socket.emit(ev, { body: { userId: uid, message } });

  on('join-game', (d) => {
    const uid = +(typeof d === 'object' && d ? d.userId : d);
    if (!shared.users.has(uid)) return refuse(MODES.online.wait, uid, 'No record found');
    joinMatchmaking(socket, 'online', uid);
  });

  on('join-tournament', (d) => {
    const uid = +d.userId, u = shared.users.get(uid);
    const t = shared.tournaments.find((x) => x.id === String(d.tournamentId));
    if (!u || !t) return refuse(MODES.tournament.wait, uid, 'No record found');
    if (u.chips < +t.participatingChip) return refuse(MODES.tournament.wait, uid, 'Insufficient chips');
    shared.credit(u, -t.participatingChip, `Tournament ${t.name}: entry fee`);
    joinMatchmaking(socket, 'tournament', uid, { tournament: t });
  });

  on('create-room', (d) => {
    const uid = +(typeof d === 'object' && d ? d.userId : d);
    if (!shared.users.has(uid)) return refuse(MODES.pwf.wait, uid, 'No record found');
    let code;
    do code = String(1000 + Math.floor(Math.random() * 9000)); while ([...rooms.values()].some((r) => r.code === code));
    const room = newRoom('pwf', { code, owner: uid });
    socket.data.userId = uid;
    socket.data.createdRoom = room;
    log('room', room.roomNo, 'code', code, 'created by', uid);
    socket.emit('view-room', 'RoomId :' + code);
  });

  on('join-room', (d) => {
    const uid = +d.userId, ev = MODES.pwf.wait;
    const room = [...rooms.values()].find((r) => r.mode === 'pwf' && r.code === String(d.roomId).trim());
    const reply = (message) => socket.emit(ev, { message, body: [] });
    if (!room || !shared.users.has(uid)) return reply('Please enter correct roomId');
    const p = room.players.find((x) => x.userId === uid && !x.left);
    const m = room.match;
    if (!p && live(room).length >= SEATS) return reply('Room is full');
    if (!p && m && m.closedAt !== null && !m.over) return reply('Match is Over');
    const old = userRoom.get(uid);
    if (old && old !== room) leave(old, uid);
    const me = addPlayer(room, uid, socket);
    io.to(key(room)).emit(ev, { message: 'Player joined', body: pwfPlayers(room) });
    if (m && m.closedAt === null) { me.startedMatch = m.matchId; socket.emit(MODES.pwf.start, { body: seatsBody(room, m) }); }
    else if (!m && live(room).length >= 2 && !room.gatherTimer) room.gatherTimer = setTimeout(() => startIfReady(room), MATCH_WAIT * 1000);
    else if (m) { me.wantsNext = true; if (live(room).length >= 2 && connectedReals(room).every((x) => x.wantsNext)) startMatch(room); }
  });

  for (const mode of ['online', 'pwf', 'tournament']) {
    const evIn = { online: 'temp-bet', pwf: 'temp-pwf-bet', tournament: 'temp-tournament-bet' }[mode];
    on(evIn, (d) => {
      const uid = userIdOf(socket, { userId: d.from }), room = userRoom.get(uid);
      if (!room || room.mode !== mode || !room.match || room.match.closedAt !== null) return;
      emitRoom(room, MODES[mode].temp, { matchId: d.matchId, from: d.from, Bets: d.Bets || [] });
    });
    for (const rematch of ['', '-rematch']) {
      const ev = `get-${mode}${rematch}-output`;
      on(ev, (d) => {
        const uid = userIdOf(socket, d), room = userRoom.get(uid), who = shared.player(uid);
        const m = room && [room.match, room.lastMatch].find((x) => x && String(x.matchId) === String(d.matchId));
        const body = { userId: uid, matchId: d.matchId, currentChips: who ? who.chips : 0, message: 'No record found',
          resultObject: { winingBetValue: 0, looseBetValue: 0, totalBetValue: 0, winningNumber: m && m.number !== null ? m.number : '', bets: [] } };
        if (who && who.token && d.auth && d.auth !== who.token) body.message = 'Invalid token';
        else if (m && m.closedAt === null) body.message = 'Result not declared yet';
        else if (m) {
          const r = settleUser(room, m, uid);
          Object.assign(body, { currentChips: who.chips, message: r.message });
          Object.assign(body.resultObject, { winingBetValue: r.win, looseBetValue: r.lose, totalBetValue: r.total, bets: r.rows });
        }
        socket.emit(ev + '-success', { body });
      });
    }
    on(`get-${mode}-match-status`, (d) => {
      const uid = userIdOf(socket, d), room = userRoom.get(uid);
      socket.emit(`get-${mode}-match-status-success`, { body: status(room && room.mode === mode ? room : null, uid) });
    });
    on({ online: 'reconnect-online', pwf: 'reconnect-pwf', tournament: 'reconnect-tournament' }[mode], (d) => {
      const uid = +d.userId, room = userRoom.get(uid);
      const same = room && room.mode === mode && (mode === 'pwf' ? room.code === String(d.roomId) : String(room.roomNo) === String(d.roomNo));
      const body = { userId: uid, roomNo: d.roomNo || '', roomId: d.roomId || '', matchId: '' };
      if (same && room.players.some((x) => x.userId === uid && !x.left)) {
        addPlayer(room, uid, socket);
        Object.assign(body, { roomNo: room.roomNo, roomId: room.code || '', matchId: room.match ? room.match.matchId : '' });
      } else body.message = 'No record found';
      socket.emit(MODES[mode].recon, { body });
    });
    on({ online: 'disconnect-online', pwf: 'disconnect-pwf', tournament: 'disconnect-tournament' }[mode], (d) => {
      const uid = userIdOf(socket, d), room = userRoom.get(uid);
      if (room && room.mode === mode) leave(room, uid);
      else socket.emit(MODES[mode].left, { body: { userId: uid } });
    });
  }

  on('submit-bet', (d) => {
    const uid = userIdOf(socket, d), room = userRoom.get(uid), who = shared.player(uid);
    const m = room && room.match;
    if (!room) return;
    const mode = MODES[room.mode];
    const ev = m && m.round > 1 ? mode.rmeta : mode.meta;
    const reply = (message, extra) => ev && socket.emit(ev, { body: Object.assign({ userId: uid, matchId: d.matchId, message }, extra) });
    const bets = (Array.isArray(d.bets) ? d.bets : []).map((b) => ({ number: String(b.number), betValue: +b.betValue }));
    if (who.token && d.auth && d.auth !== who.token) return reply('Invalid token');
    if (!m || String(m.matchId) !== String(d.matchId)) return reply('Match not found');
    if (m.results.has(uid)) return reply('Betting time is over');
    const bad = bets.find((b) => !shared.validBet(b));
    if (bad) return reply('Invalid bet on ' + bad.number);
    const total = bets.reduce((s, b) => s + b.betValue, 0);
    if (total > who.chips) return reply('Insufficient chips');
    m.bets.set(uid, bets);
    m.submitted.add(uid);
    reply('Bet submitted successfully', { totalBetValue: total });
    if (m.closedAt === null && connectedReals(room).every((p) => m.submitted.has(p.userId))) closeBetting(room);
  });

  on('rematch', (d) => {
    const uid = userIdOf(socket, d), room = userRoom.get(uid);
    if (room && room.mode === 'online') wantNext(socket, room, uid);
    else if (shared.users.has(uid)) joinMatchmaking(socket, 'online', uid);
  });
  on('rematch-pwf', (d) => {
    const uid = userIdOf(socket, d), room = userRoom.get(uid);
    if (room && room.mode === 'pwf') wantNext(socket, room, uid);
  });
  on('rematchTournament', (d) => {
    const uid = userIdOf(socket, d), room = userRoom.get(uid);
    if (room && room.mode === 'tournament') wantNext(socket, room, uid);
  });

  socket.on('disconnect', () => {
    const made = socket.data.createdRoom;
    if (made && rooms.has(made.roomNo) && made.players.length === 0) endRoom(made);
    const uid = socket.data.userId, room = userRoom.get(uid);
    const p = room && room.players.find((x) => x.userId === uid && x.socketId === socket.id);
    if (!p) return;
    p.socketId = null;
    p.dropTimer = setTimeout(() => { if (!p.socketId) leave(room, uid); }, LEAVE_GRACE * 1000);
  });
});

server.listen(PORT, '127.0.0.1', () => log(`roulette server stand-in on http://127.0.0.1:${PORT}`));
